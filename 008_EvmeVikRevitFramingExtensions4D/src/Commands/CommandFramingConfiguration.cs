/*
 * Opens the framing configuration window for the active document through MultiHostMiscServices and
 * passes the window service's result back to Revit.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Opens the framing configuration window. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandFramingConfiguration : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Stays Cancelled unless the licence wrapper runs the lambda, which replaces it with
            // the service's result; no transaction is opened here.
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = MultiHostMiscServices.OpenFramingConfigurationWindow(commandData.Application.ActiveUIDocument.Document));
            return result;
        }
    }
}
