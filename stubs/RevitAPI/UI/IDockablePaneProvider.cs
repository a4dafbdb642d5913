// Stand-in for the Revit API: supplies the content of a dockable pane.
namespace Autodesk.Revit.UI
{
    public interface IDockablePaneProvider
    {
        void SetupDockablePane(DockablePaneProviderData data);
    }
}
