using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.CommonControls.UI.TreeConfiguration;
using EvmeVik.CommonControls.UI.TreeConfiguration.Configuration;
using EvmeVik.Repository.Common;
using EvmeVik.Repository.Configuration;
using EvmeVik.Utilities.AppDomainUtils;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM
{
    /// <summary>
    /// The configuration manager of the cut opening configuration window. The configurations are
    /// XML files in the user's cut opening configurations folder; the one the commands use is the
    /// default configuration, DefaultConfiguration.xml, which saving the window writes.
    /// </summary>
    public class ConfigManagerCutOpening : ConfigManagerBase, IConfigManagerVM<ConfigurationTreeWindowVM>
    {
        private readonly ConfigurationVM _config;

        private ConfigurationTreeWindowVM _configVm;

        public ConfigManagerCutOpening(TreeConfigMainWindow form, Document doc)
            : this(form, doc, null, FormState.Edit)
        {
        }

        /// <summary>
        /// Edits initialConfig when one is given, otherwise the default configuration, or a new
        /// one when there is no default yet.
        /// </summary>
        public ConfigManagerCutOpening(TreeConfigMainWindow form, Document doc, ConfigurationVM initialConfig, FormState formState)
            : base(doc, form)
        {
            PathToConfigs = GetCOConfigurationsFolderPath();
            _config = initialConfig ?? GetDefaultConfigStatic() ?? new ConfigurationVM();
        }

        public static string GetCOConfigurationsFolderPath()
        {
            return Path.Combine(ApplicationData.GetApplicationDataAndToolFolder(), "Configurations");
        }

        /// <summary>
        /// The default configuration (DefaultConfiguration.xml); when none was saved as default
        /// yet, the first configuration of the folder (such as the one seeded from the library);
        /// null when there is none.
        /// </summary>
        public static ConfigurationVM GetDefaultConfigStatic()
        {
            return ConfigurationVM.Get("Default Configuration")
                ?? new SerializedTypeProvider(GetCOConfigurationsFolderPath()).GetObjectsAndFileInfoFromPath<ConfigurationVM>(true)?.FirstOrDefault(x => x.Item != null)?.Item;
        }

        public ConfigurationTreeWindowVM GetCurentConfigVM()
        {
            return _configVm ?? (_configVm = new ConfigurationTreeWindowVM(_config));
        }

        /// <summary>
        /// Saves the configuration under its name and as the default configuration.
        /// </summary>
        public bool SaveAndSetDefaultConfig()
        {
            _config.Persist("");
            _config.Persist("DefaultConfiguration");
            return true;
        }
    }
}
