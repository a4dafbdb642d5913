/*
 * Builds a repository for the path settings kept in an application-data XML file, repairs the
 * loaded settings, and uses that repository to show the settings dialog or to find the
 * configurations folder. Both ShowConfigurationPathConfig and GetConfigurationsFolderPath call
 * ConstructPathsConfigurationRepository, so each call may rewrite the settings file. Every failure
 * is swallowed and turned into a fallback return value instead of an exception.
 */
using EvmeVik.CommonControls.UI.RepositoriesUI.RepositoryPath.Model;
using EvmeVik.CommonControls.UI.RepositoriesUI.RepositoryPath.ModelView;
using EvmeVik.CommonControls.UI.RepositoriesUI.RepositoryPath.View;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Utilities;
using EvmeVik.Utilities.AppDomainUtils;

namespace EvmeVik.CommonControls.Services
{
    public class ConfigurePathsUtils
    {
        /// <summary>
        /// Returns the dialog result. Any exception while building the view model or showing the
        /// window gives false, not null.
        /// </summary>
        public static bool? ShowConfigurationPathConfig(string personalPath, string helpUrl)
        {
            try
            {
                // The view model gets null as its second argument.
                var configurePathsView = new ConfigurePathsView(new ConfigurePathsViewModel(ConstructPathsConfigurationRepository(personalPath), null), helpUrl);
                return configurePathsView.ShowDialog();
            }
            catch
            {
            }

            return false;
        }
        /// <summary>
        /// Loads the stored settings once and repairs them before handing the repository to
        /// callers. If a load or save throws, the repository is still returned unrepaired.
        /// </summary>
        public static IRepository<ConfigurationPathConfig> ConstructPathsConfigurationRepository(string personalPath)
        {
            var repository = ConfigurationPathConfig.ConstructRepository(ApplicationData.GetFileName("ConfigurationsPathSettings.xml", false), personalPath);

            try
            {
                var confg = repository.Load();
                // Repair runs only when GetPath() is blank. Each enabled location whose path is
                // missing on disk is pointed at the application data tool folder.
                if (string.IsNullOrWhiteSpace(confg.GetPath()))
                {
                    // Exists treats a null or empty path as missing, so an unset path for an
                    // enabled location is also replaced.
                    if (confg.Personal && !Exists(confg.PersonalPath))
                        confg.PersonalPath = ApplicationData.GetApplicationDataAndToolFolder();

                    if (confg.Shared && !Exists(confg.SharedPath))
                        confg.SharedPath = ApplicationData.GetApplicationDataAndToolFolder();

                    if (confg.Shared1 && !Exists(confg.SharedPath1))
                        confg.SharedPath1 = ApplicationData.GetApplicationDataAndToolFolder();

                    if (confg.Shared2 && !Exists(confg.SharedPath2))
                        confg.SharedPath2 = ApplicationData.GetApplicationDataAndToolFolder();

                    if (confg.Shared3 && !Exists(confg.SharedPath3))
                        confg.SharedPath3 = ApplicationData.GetApplicationDataAndToolFolder();

                    if (confg.Shared4 && !Exists(confg.SharedPath4))
                        confg.SharedPath4 = ApplicationData.GetApplicationDataAndToolFolder();

                    if (confg.Shared5 && !Exists(confg.SharedPath5))
                        confg.SharedPath5 = ApplicationData.GetApplicationDataAndToolFolder();

                    if (confg.Shared6 && !Exists(confg.SharedPath6))
                        confg.SharedPath6 = ApplicationData.GetApplicationDataAndToolFolder();

                    // The save happens only inside the repair branch, so valid settings leave the
                    // file untouched.
                    repository.Save(confg);
                }
            }
            catch
            {
            }

            return repository;
        }
        /// <summary>
        /// Returns the configured folder, or personalPath when the folder is blank or loading
        /// fails. Building the repository first can also save repaired settings.
        /// </summary>
        public static string GetConfigurationsFolderPath(string personalPath)
        {
            try
            {
                var configFolder = ConstructPathsConfigurationRepository(personalPath).Load().GetPath();
                if (!string.IsNullOrWhiteSpace(configFolder))
                    return configFolder;
            }
            catch
            {
            }
            return personalPath;
        }
        /// <summary>
        /// Returns true for an existing directory or an existing file.
        /// </summary>
        private static bool Exists(string path)
        {
            return System.IO.Directory.Exists(path) || System.IO.File.Exists(path);
        }
    }
}
