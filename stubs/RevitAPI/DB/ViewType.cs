// Stand-in for the Revit API: the kind of a view.
namespace Autodesk.Revit.DB
{
    public enum ViewType
    {
        Undefined,
        FloorPlan,
        CeilingPlan,
        Elevation,
        ThreeD,
        Schedule,
        DrawingSheet,
        Legend,
        Section,
        Detail,
    }
}
