// Stand-in for the Revit API: the unit system a document displays.
namespace Autodesk.Revit.DB
{
    public enum DisplayUnit
    {
        IMPERIAL,
        METRIC,
    }
}
