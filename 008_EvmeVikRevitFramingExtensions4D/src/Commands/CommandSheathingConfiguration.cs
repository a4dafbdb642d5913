/*
 * Shows the sheathing configuration tree for the active document through the same window shower
 * the part configuration uses, here typed on SheathingConfigurationVM with its own identifier
 * string and localized caption.
 */
using Ac.Mui;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Opens the sheathing configuration tree (inner and outer sheathing pages), behind the licence
    /// check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandSheathingConfiguration : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // The document is read before the licence wrapper, and Succeeded is returned whether
            // or not the wrapper runs the lambda.
            Document doc = commandData.Application.ActiveUIDocument.Document;
            LicencingManager.LaunchProtectedTool(() =>
                new PartOrSheathingConfigurationTreeWindowShower<SheathingConfigurationVM>("3C0E5E0A-6E0B-4C35-9B8E-2B7D8C6B1A51")
                    .ShowForm(doc, Localization.GetString("globalCaptionSheathingConfiguration", "Sheathing Configuration")));
            return Result.Succeeded;
        }
    }
}
