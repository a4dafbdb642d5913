// Stand-in for the Revit API: the Revit UI session, with its active document.
using System;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI
{
    public class UIApplication
    {
        public UIApplication(Application application)
        {
            Application = application;
        }

        public Application Application { get; }

        public UIDocument ActiveUIDocument { get; internal set; }

        /// <summary>Raised when Revit is idle; the stand-in host never idles, so handlers are only kept.</summary>
#pragma warning disable CS0067
        public event EventHandler<IdlingEventArgs> Idling;
#pragma warning restore CS0067

        public DockablePane GetDockablePane(DockablePaneId id) => DockablePane.Registered(id);
    }
}
