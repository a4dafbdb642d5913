/*
 * Supplies a ConfigurationPathConfig by calling ConfigurationPathConfig.GetSettings with the two
 * paths given at construction. Nothing is kept between calls, so each Provide call reads the
 * settings again.
 */
using EvmeVik.CommonControls.UI.RepositoriesUI.RepositoryPath.Model;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.Providers;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Providers
{
    public class ConfigurationPathConfigProvider : IProvider<ConfigurationPathConfig>
    {
        private string _initialPath;
        private string _pathsConfigLocation;
        public ConfigurationPathConfigProvider(string initialPath, string pathsConfigLocation)
        {
            _initialPath = initialPath;
            _pathsConfigLocation = pathsConfigLocation;
        }

        public ConfigurationPathConfig Provide()
        {
            // The first argument is always true here, and both stored paths are passed through
            // unchanged.
            var pathConfig = ConfigurationPathConfig.GetSettings(true, _initialPath, _pathsConfigLocation);
            return pathConfig;
        }
    }
}
