using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Details.AdditionalDetails;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Deletes the details on the vertical faces of selected or picked members. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandDeleteDetailsOnVerticalFaces : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = AdditionalDetailsService.PromptToDeleteDetails(commandData.Application.ActiveUIDocument));
            return result;
        }
    }
}
