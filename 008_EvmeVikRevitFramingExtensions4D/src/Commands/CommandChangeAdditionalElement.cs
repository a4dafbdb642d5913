/*
 * Collects three localized window captions, one for each kind of additional element, and passes
 * them with the active document to the additional element prompt, whose result becomes the
 * command's result.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Changes the parameters of a picked additional element (stud, support stud or horizontal
    /// element) of a frame. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandChangeAdditionalElement : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // All three captions are filled before the prompt runs, because the command itself
            // does not know which kind of element will be modified.
            var captions = new MultiHostMiscServices.ModifyAdditionalCaptions
            {
                ModifyAdditionalStud = Ac.Mui.Localization.GetString("captionModifyAdditionalStud", "Modify Additional Stud"),
                ModifyAdditionalSupportStud = Ac.Mui.Localization.GetString("captionModifyAdditionalSupportStud", "Modify Additional Support Stud"),
                ModifyAdditionalHorizontal = Ac.Mui.Localization.GetString("captionModifyAdditionalHorizontal", "Modify Additional Horizontal Element")
            };
            // Stays Cancelled unless the licensed delegate runs and assigns the prompt's result.
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = MultiHostMiscServices.PromptToAdditionalElement(commandData.Application.ActiveUIDocument, captions));
            return result;
        }
    }
}
