// Stand-in for the Revit API: one bar set of a rebar container.
namespace Autodesk.Revit.DB.Structure
{
    public class RebarContainerItem
    {
        internal RebarContainerItem() { }
    }
}
