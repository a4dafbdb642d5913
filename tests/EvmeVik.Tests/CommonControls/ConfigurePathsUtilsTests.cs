/*
 * Tests how the configurations folder is resolved from the saved path settings. Each test instance
 * sets a fresh sub-product name in the AppDomain value and creates a fresh temporary personal
 * folder. A test writes its settings with SaveSettings, calls GetConfigurationsFolderPath, and
 * then loads the settings file again to see what was written back. Dispose clears the value and
 * deletes both the tool folder and the personal folder.
 */
using System;
using System.IO;
using EvmeVik.CommonControls.Services;
using EvmeVik.CommonControls.UI.RepositoriesUI.RepositoryPath.Model;
using EvmeVik.Utilities.AppDomainUtils;
using Xunit;

namespace EvmeVik.Tests.CommonControls
{
    /// <summary>
    /// The tests change a process-wide AppDomain value, so this collection is kept from running in
    /// parallel with any other collection.
    /// </summary>
    [CollectionDefinition(nameof(ApplicationDataFolderCollection), DisableParallelization = true)]
    public class ApplicationDataFolderCollection
    {
    }

    /// <summary>
    /// The configuration folder of a tool comes from ConfigurationsPathSettings.xml in its
    /// application data folder (pointed at a test folder here). A config that resolves to no
    /// folder is repaired: each enabled location missing on disk is repointed to the tool folder.
    /// </summary>
    [Collection(nameof(ApplicationDataFolderCollection))]
    public class ConfigurePathsUtilsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test sets its own sub-product name
        /// and gets its own personal folder.
        /// </summary>
        private readonly string _subProduct = "ConfigurePathsTest" + Guid.NewGuid().ToString("N");
        private readonly string _personal = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString("N"));

        public ConfigurePathsUtilsTests()
        {
            ConfigAppDomain.SetValue("ApplicationData_SubProductD25_HACK", _subProduct);
            Directory.CreateDirectory(_personal);
        }

        public void Dispose()
        {
            // This is read before the value is cleared, while the call still sees this test's
            // sub-product name.
            string toolFolder = ApplicationData.GetApplicationDataAndToolFolder();
            ConfigAppDomain.SetValue("ApplicationData_SubProductD25_HACK", null);
            if (Directory.Exists(toolFolder))
                Directory.Delete(toolFolder, true);
            if (Directory.Exists(_personal))
                Directory.Delete(_personal, true);
        }

        private static void SaveSettings(ConfigurationPathConfig config)
        {
            // This writes the same settings file that GetConfigurationsFolderPath and the later
            // Load calls read.
            ConfigurationPathConfig.ConstructRepository(ApplicationData.GetFileName("ConfigurationsPathSettings.xml", false), null).Save(config);
        }

        [Fact]
        public void WithoutSettingsThePersonalFolderIsTheConfigurationsFolder()
        {
            // No settings file is written here, so the folder passed in comes back unchanged.
            Assert.Equal(_personal, ConfigurePathsUtils.GetConfigurationsFolderPath(_personal));
        }

        [Fact]
        public void EnabledLocationsMissingOnDiskAreRepointedToTheToolFolderWhenNoneResolves()
        {
            string missing = Path.Combine(_personal, "missing");
            // Personal and Shared3 are enabled and point at a folder that does not exist, so none
            // of the locations resolves. Shared points at the same missing folder but is disabled.
            SaveSettings(new ConfigurationPathConfig { Personal = true, PersonalPath = missing, Shared = false, SharedPath = missing, Shared3 = true, SharedPath3 = missing });

            string folder = ConfigurePathsUtils.GetConfigurationsFolderPath(_personal);

            // The settings are loaded from the file again to check that the repair was saved, not
            // just returned.
            ConfigurationPathConfig saved = ConfigurationPathConfig.ConstructRepository(ApplicationData.GetFileName("ConfigurationsPathSettings.xml", false), null).Load();
            string toolFolder = ApplicationData.GetApplicationDataAndToolFolder();
            Assert.Equal(toolFolder, folder);
            Assert.Equal(toolFolder, saved.PersonalPath);
            Assert.Equal(toolFolder, saved.SharedPath3);
            // Shared is disabled, so it keeps its missing path: only enabled locations are
            // repointed.
            Assert.Equal(missing, saved.SharedPath);
        }

        [Fact]
        public void ASettingThatResolvesIsLeftAsItIs()
        {
            string missing = Path.Combine(_personal, "missing");
            // Shared is enabled and points at an existing folder, so the setting resolves. Shared1
            // is enabled but missing, and Personal is disabled.
            SaveSettings(new ConfigurationPathConfig { Personal = false, PersonalPath = missing, Shared = true, SharedPath = _personal, Shared1 = true, SharedPath1 = missing });

            // The argument is never used as the answer, so the result has to come from the saved
            // Shared path.
            Assert.Equal(_personal, ConfigurePathsUtils.GetConfigurationsFolderPath("unused"));
            ConfigurationPathConfig saved = ConfigurationPathConfig.ConstructRepository(ApplicationData.GetFileName("ConfigurationsPathSettings.xml", false), null).Load();
            // Because one location resolved, no repair runs, and the missing Shared1 path stays as
            // saved.
            Assert.Equal(missing, saved.SharedPath1);
        }
    }
}
