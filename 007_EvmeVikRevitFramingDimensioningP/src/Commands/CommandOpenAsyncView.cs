/*
 * Revit command that opens the smart dimensions panel as a window by running its start inside the
 * licence check.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingDimensioning.Plugin.Starts;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Commands
{
    /// <summary>
    /// Opens the smart dimensions panel as a window. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandOpenAsyncView : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // This value stays Cancelled unless the licence check runs the delegate that sets it.
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = new OpenAsyncView().Start(commandData.Application));
            return result;
        }
    }
}
