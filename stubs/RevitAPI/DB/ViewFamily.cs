// Stand-in for the Revit API: the family of a view family type.
namespace Autodesk.Revit.DB
{
    public enum ViewFamily
    {
        Invalid,
        ThreeDimensional,
        FloorPlan,
        Section,
        Detail,
        Legend,
        Sheet,
        Schedule,
    }
}
