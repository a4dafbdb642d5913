// Stand-in for the Revit API: where a dockable pane first docks.
namespace Autodesk.Revit.UI
{
    public class DockablePaneState
    {
        public DockPosition DockPosition { get; set; }
    }
}
