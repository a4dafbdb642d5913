// Stand-in for the Revit API: the application an add-in's OnStartup receives.
using System;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI.Events;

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

        /// <summary>Raised when Revit is idle, the sender being the UIApplication; the stand-in host never idles.</summary>
#pragma warning disable CS0067
        public event EventHandler<IdlingEventArgs> Idling;
#pragma warning restore CS0067
    }
}
