// Stand-in for the Revit API: how a rebar set is shown in a view.
namespace Autodesk.Revit.DB.Structure
{
    public enum RebarPresentationMode
    {
        All,
        First,
        Last,
        Middle,
        FirstLast,
        Select,
    }
}
