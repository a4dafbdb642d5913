using System;
using Autodesk.Revit.UI;
using EvmeVik.Revit.FramingDimensioning.Plugin.Providers;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Applications
{
    /// <summary>
    /// The plug-in's start with Revit: registers the smart dimensions pane, which
    /// ShowCloseDockView shows and hides.
    /// </summary>
    public class StartUp : IExternalApplication
    {
        public static readonly Guid dockGuid = new Guid("3f5bcadc-4aaa-5527-8815-2246a514929a");

        public Result OnStartup(UIControlledApplication application)
        {
            application.RegisterDockablePane(new DockablePaneId(dockGuid), "Smart Dimensions", new DockViewProvider(application));
            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application) => Result.Succeeded;
    }
}
