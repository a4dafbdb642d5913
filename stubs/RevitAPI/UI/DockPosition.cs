// Stand-in for the Revit API: the side a pane docks to.
namespace Autodesk.Revit.UI
{
    public enum DockPosition
    {
        Top,
        Left,
        Right,
        Bottom,
        Floating,
        Tabbed,
    }
}
