// Stand-in for the Revit API: the application an add-in's OnStartup receives.
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.UI
{
    public class UIControlledApplication
    {
        internal UIControlledApplication(ControlledApplication controlledApplication)
        {
            ControlledApplication = controlledApplication;
        }

        public ControlledApplication ControlledApplication { get; }

        public void RegisterDockablePane(DockablePaneId id, string title, IDockablePaneProvider provider) =>
            DockablePane.Register(id, title, provider);
    }
}
