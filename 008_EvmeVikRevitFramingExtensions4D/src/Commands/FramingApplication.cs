using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.StartUp;
using EvmeVik.Revit.FramingExtensions4D.Classes.StartUp.ToolIntegrations;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// The framing start-up: at Revit start the persisted tool integration is activated, and each
    /// opened document gets the framing application domain (folders, library, unit type) and the
    /// framing shared parameters. Both behind the licence check.
    /// </summary>
    public class FramingApplication : IExternalApplication
    {
        private readonly FramingIntegrationsManagerBase _integrations = new FramingIntegrationsManager();

        public Result OnStartup(UIControlledApplication application)
        {
            LicencingManager.LaunchProtectedTool(() => _integrations.OnAppStart());
            application.ControlledApplication.DocumentOpened += DocumentOpened;
            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            application.ControlledApplication.DocumentOpened -= DocumentOpened;
            return Result.Succeeded;
        }

        private void DocumentOpened(object sender, DocumentOpenedEventArgs e)
        {
            LicencingManager.LaunchProtectedTool(() => StartFraming(e.Document));
        }

        private void StartFraming(Document doc)
        {
            string libraryPath = FramingStartupUtils.InitalizeAppDomain(doc, _integrations.GetActiveTool(), _integrations.GetMainToolDefinition());
            FramingSharedParameterStartupCreator.CreateSharedParameters(doc, libraryPath);
        }
    }
}
