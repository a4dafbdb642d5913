/*
 * Runs the missing-types check of the framing configuration window. ShowReport points
 * GLOBAL_SETTINGS at the document, builds the beam cache and a detail list, and stops with Failed
 * when the beam check returns false. It then initialises MainWindow with both lists and refreshes
 * the validator on the configuration selected in cbConfigsA.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Validation;
using EvmeVik.Revit.FramingExtensions4D.Forms;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Checks the first framing configuration for types the project lacks and shows its
    /// missing-types report (FrameCongihurationMissingTypesValidator.Refresh), behind the licence
    /// check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandFramingMissingTypesReport : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = ShowReport(commandData.Application.ActiveUIDocument.Document));
            return result;
        }

        private static Result ShowReport(Document doc)
        {
            GLOBAL_SETTINGS.SetStaticDocument(doc);
            // The two InitMaterialClassTypes calls differ only in their last flag; the first
            // result is shared through GlobalBeamsCache, while the second stays local to this
            // method.
            GLOBAL_SETTINGS.GlobalBeamsCache = DefaultSettingsUtilities.InitMaterialClassTypes(doc, true, true);
            var globalDetails = DefaultSettingsUtilities.InitMaterialClassTypes(doc, true, false);
            // globalDetails goes by ref, so the check may replace the list before Init sees it.
            if (!GLOBAL_SETTINGS.IsAnyBeamPresentIfNoPromptToLoadAlsoInitDetails(doc, ref globalDetails))
                return Result.Failed;

            var frm = new MainWindow(GLOBAL_STATE.FRAME_HOST_TYPE);
            var validator = new FrameCongihurationMissingTypesValidator(frm, doc);
            frm.Init(doc, GLOBAL_SETTINGS.GlobalBeamsCache, globalDetails);
            // Without a FrameConfigurationInfo selected, no refresh runs and the command still
            // returns Succeeded.
            if (frm.cbConfigsA.SelectedItem is FrameConfigurationInfo configuration)
                validator.Refresh(configuration);
            return Result.Succeeded;
        }
    }
}
