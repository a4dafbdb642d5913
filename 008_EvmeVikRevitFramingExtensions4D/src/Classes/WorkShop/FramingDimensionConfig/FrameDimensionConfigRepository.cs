/*
 * Stores MegaDimensioningConfig objects in the frame dimensioning configurations folder and makes
 * sure the store is never left empty. When construction finds no configurations, it loads a
 * default from the component library. If none can be read, it creates a new predefined one named
 * "Default Configuration". It then persists that config and reloads so that Configurations
 * includes it.
 */
using System.Linq;
using System.IO;

using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Repository.Repositories.Implementations;
using EvmeVik.Utilities.AppDomainUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.FramingDimensionConfig
{
    public class FrameDimensionConfigRepository : GenericRepository<MegaDimensioningConfig>
    {

        public FrameDimensionConfigRepository() : base(true)
        {
            if (!Configurations.Any())
            {
                var config = GetDefaultFromLibrary();
                if (config == null)
                {
                    config = new MegaDimensioningConfig()
                    {
                        IsPedefinedConfig = true,
                        ConfigurationName = "Default Configuration"
                    };
                }
                
                config.Persist("");
                // Reloads after persisting, so the config just written is read back into
                // Configurations.
                ReLoad();
             
            }
        }

        /// <summary>
        /// Returns null when no library file yields a config, because any exception during path
        /// lookup or deserialization is swallowed and the as-cast gives null for a wrong type.
        /// </summary>
        private static MegaDimensioningConfig GetDefaultFromLibrary()
        {
            MegaDimensioningConfig config = null;
            try
            {
                // With separate metric and imperial workshops and a non-blank unit name, the first
                // try is the file named "Default Configuration.xml" inside that unit's folder of
                // the component library.
                if (GLOBAL_PARAMETERS.UseSepartateMetricAndImperialWorkshops)
                { 
                    var unit = ConfigAppDomain.GetComponentLibraryUnitType();
                    if(!string.IsNullOrWhiteSpace(unit))
                    {
                        config = ApplicationData.DeserializeXml(typeof(MegaDimensioningConfig), Path.Combine(Path.Combine(ConfigAppDomain.GetComponentLibaryPath(), unit), "Default Configuration.xml")) as MegaDimensioningConfig;
                    }
                }

                // The Metric folder is the fallback both when separate workshops are off and when
                // the unit-specific read produced nothing.
                if(config == null)
                {
                    config = ApplicationData.DeserializeXml(typeof(MegaDimensioningConfig), Path.Combine(Path.Combine(ConfigAppDomain.GetComponentLibaryPath(), "Metric"), "Default Configuration.xml")) as MegaDimensioningConfig;
                }
                

            }
            catch { }
            return config;
        }

        public override string GetPath()
        {
            return GetPathToDimensionConfigurations();
        }

        public static string GetPathToDimensionConfigurations()
        {
            return ConfigurationRepositoryPathUtils.GetPathToFrameDimensioningConfigurationsMainFolder();
        }
    }
}
