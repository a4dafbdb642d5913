// Stand-in for the Revit API: the pane content and initial state a provider fills in.
using System.Windows;

namespace Autodesk.Revit.UI
{
    public class DockablePaneProviderData
    {
        public FrameworkElement FrameworkElement { get; set; }
        public DockablePaneState InitialState { get; } = new DockablePaneState();
    }
}
