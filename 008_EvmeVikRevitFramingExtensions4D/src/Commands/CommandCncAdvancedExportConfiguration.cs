/*
 * Opens the CNC advanced export configuration window with a localized caption, the command's
 * application wrapped in a document container, the CNC Configurations folder under the framing
 * tools folder, and new filter and visibility settings objects.
 */
using System.IO;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Opens the CNC advanced export configuration window on the configurations of the framing
    /// tool's CNC folder. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandCncAdvancedExportConfiguration : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            LicencingManager.LaunchProtectedTool(() => AdvancedConfigTMainWindowShower.ShowForm(
                Ac.Mui.Localization.GetString("captionCncAdvancedExportConfiguration", "CNC Advanced Export Configuration"),
                new DocumentContainer(commandData.Application),
                "",
                Path.Combine(ConfigurationRepositoryPathUtils.GetFramingToolsMainToolFolder(), "CNC Configurations"),
                new AdvancedExportSettingsFiltersVms(),
                new AdvancedExportSettingsVisibility()));
            // Succeeded is returned whatever the window or the licence check does, because the
            // protected call passes nothing back that could decide otherwise.
            return Result.Succeeded;
        }
    }
}
