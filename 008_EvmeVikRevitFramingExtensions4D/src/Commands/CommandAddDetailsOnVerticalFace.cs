/*
 * Runs the additional details prompt on the active document with a localized caption, through the
 * licensing manager, and reports the prompt's own result back to Revit.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Details.AdditionalDetails;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Adds details on a picked vertical face of a frame. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandAddDetailsOnVerticalFace : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Starts as Cancelled so that, if the protected delegate is never run, Revit is told
            // the command was cancelled.
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = AdditionalDetailsService.PromptToAddDetails(commandData.Application.ActiveUIDocument, Ac.Mui.Localization.GetString("captionDetailsOnVerticalFace", "Details on Vertical Face")));
            return result;
        }
    }
}
