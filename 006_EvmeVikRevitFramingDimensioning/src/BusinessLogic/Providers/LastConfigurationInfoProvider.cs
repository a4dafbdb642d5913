using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Application;
using EvmeVik.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Providers
{
    /// <summary>
    /// The last used configuration, as the settings saved under the name "AppSettings" remember
    /// it; fresh settings (no configuration) when none were saved.
    /// </summary>
    public class LastConfigurationInfoProvider : IProvider<AppSettings>
    {
        private readonly ConfigurationFileRepository<AppSettings> _appSettingsRepository;

        public LastConfigurationInfoProvider(ConfigurationFileRepository<AppSettings> appSettingsRepository)
        {
            _appSettingsRepository = appSettingsRepository;
        }

        public AppSettings Provide() => _appSettingsRepository.Get("AppSettings").Value ?? new AppSettings { Name = "AppSettings" };
    }
}
