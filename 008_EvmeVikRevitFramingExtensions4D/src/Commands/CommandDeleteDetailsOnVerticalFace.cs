using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Details.AdditionalDetails;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Deletes the details on vertical faces of the picked frames. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandDeleteDetailsOnVerticalFace : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = AdditionalDetailsService.PromptToDeleteDetails(commandData.Application.ActiveUIDocument));
            return result;
        }
    }
}
