/*
 * Shows a modal dialog for editing where configuration files are located. Start loads the current
 * path settings and binds them as the dialog's DataContext. It sizes the dialog to its content
 * height, sets a localized title and blocks until the dialog closes. GetPathConfig is a separate
 * helper that loads multi-configuration path settings from the given initial config and location;
 * Start does not call it.
 */
#region Namespaces

using EvmeVik.CommonControls.UI.RepositoriesUI.RepositoryPath.Model;
using EvmeVik.Revit.FramingDimensioning.Plugin.Providers;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using Autodesk.Revit.UI;
using System.Windows;
using Localization = Ac.Mui.Localization;

#endregion

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Starts
{
    public class OpenConfigLocations : ICommandStart
    {
        #region Methods

        public Result Start(UIApplication uiApp)
        {
            var items = ItemsProviderFactory.Create(uiApp);
            ConfigurationPathConfig settings = items.ConfigurationPathsProvider.Provide();
            ConfigurePaths config = new ConfigurePaths("http://www.vendor.example/tools/");
            config.DataContext = settings;
            config.SizeToContent = SizeToContent.Height;
            // The second argument is the fallback text used when no localized string is found.
            config.Title = Localization.GetString("FormTitleSmartDimensionConfigurationPaths", "Smart Dimension Configuration Paths");
            // The dialog result is ignored, so the command returns Succeeded however the dialog is
            // closed.
            config.ShowDialog();

            return Result.Succeeded;
        }

        public ConfigurationPathConfig GetPathConfig(string initialPathsConfig, string pathsConfigLocation)
        {
            // multipleConfigurations is always true here, whatever the caller passes.
            ConfigurationPathConfig pathsConfig = ConfigurationPathConfig.GetSettings(
                multipleConfigurations: true,
                initialPathsConfig: initialPathsConfig,
                pathsConfigLocation: pathsConfigLocation);

            return pathsConfig;
        }

        #endregion
    }
}
