using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Details.AdditionalDetails;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Opens the window that places details on the vertical faces of picked studs and plates. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandAddDetailsOnVerticalFaces : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = AdditionalDetailsService.PromptToAddDetails(commandData.Application.ActiveUIDocument, FramingLocalizationUtils.GetString("captionAddDetailsOnVerticalFaces", "Details on Vertical Faces")));
            return result;
        }
    }
}
