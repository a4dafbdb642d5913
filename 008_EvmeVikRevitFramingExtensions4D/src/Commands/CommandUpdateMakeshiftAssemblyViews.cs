using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Brings the makeshift-assembly detail views of the selected or picked framed hosts into line with
    /// the workshop configuration (deleting, fitting and re-dimensioning them, making missing ones), in one transaction. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandUpdateMakeshiftAssemblyViews : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = UpdateViews(commandData.Application));
            return result;
        }

        /// <summary>
        /// The job behind the licence check, on the active document.
        /// </summary>
        private static Result UpdateViews(UIApplication uiApp) => CommandCreateMakeshiftAssemblyViews.Run(uiApp, "Update Makeshift Assembly Views", true);
    }
}
