/*
 * Shows the part configuration tree for the active document in a window typed on
 * PartConfigurationVM, keyed by a fixed identifier string and captioned by a localized string with
 * an English fallback.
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
    /// Opens the part configuration tree (single layer parts), behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandPartConfiguration : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Document doc = commandData.Application.ActiveUIDocument.Document;
            LicencingManager.LaunchProtectedTool(() =>
                new PartOrSheathingConfigurationTreeWindowShower<PartConfigurationVM>("8F4B2D6C-1A3E-4F7B-9C5D-6E2A0B8C4D17")
                    .ShowForm(doc, Localization.GetString("globalCaptionPartConfiguration", "Part Configuration")));
            // Succeeded is returned whether or not the licence wrapper ran the lambda, since no
            // result is taken from it.
            return Result.Succeeded;
        }
    }
}
