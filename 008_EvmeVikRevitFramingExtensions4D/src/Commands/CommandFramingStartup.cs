using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.StartUp;
using EvmeVik.Revit.FramingExtensions4D.Classes.StartUp.ToolIntegrations;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Framing start-up for the document: activates the chosen framing tool integration, sets up
    /// the application domain (folders, unit library) for the active tool and adds the library's
    /// shared parameters, in one transaction. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandFramingStartup : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() =>
            {
                var doc = commandData.Application.ActiveUIDocument.Document;
                var integrations = new FramingIntegrationsManagerBase();
                integrations.OnAppStart();
                var library = FramingStartupUtils.InitalizeAppDomain(doc, integrations.GetActiveTool(), integrations.GetMainToolDefinition());
                using (var tr = new Transaction(doc, "Framing Shared Parameters"))
                {
                    tr.Start();
                    FramingSharedParameterStartupCreator.CreateSharedParameters(doc, library);
                    tr.Commit();
                }
                result = Result.Succeeded;
            });
            return result;
        }
    }
}
