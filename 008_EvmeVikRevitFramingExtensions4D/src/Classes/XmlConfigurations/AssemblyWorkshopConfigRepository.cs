using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvmeVik.Repository.Common;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.XmlConfigurations
{
    /// <summary>
    /// The smart assemblies configurations, one XML file each ("&lt;name&gt;.xml") in the
    /// dimensioning configuration folder, and the folder's default configuration record.
    /// </summary>
    public class AssemblyWorkshopConfigRepository
    {
        private readonly string _path;
        private IEnumerable<DeserializedObjectFromFile<SmartAssembliesSettingsVM>> _configurations =
            new List<DeserializedObjectFromFile<SmartAssembliesSettingsVM>>();

        public AssemblyWorkshopConfigRepository(string path)
        {
            _path = path;
            Directory.CreateDirectory(_path);
            DefaultConfigInfo = DefaultConfigurationNameProvider.GetDefaultConfigInfo(_path);
            ReLoad();
        }

        public DefaultConfigurationNameProvider DefaultConfigInfo { get; }

        public IEnumerable<DeserializedObjectFromFile<SmartAssembliesSettingsVM>> Configurations => _configurations;

        /// <summary>
        /// Reads every configuration file of the folder again; the default record is not one.
        /// </summary>
        public void ReLoad()
        {
            var provider = new SerializedTypeProvider(_path) { ExcludeNames = new List<string> { "_Default_Configuration.xml" } };
            _configurations = provider.GetObjectsAndFileInfoFromPath<SmartAssembliesSettingsVM>(false);
        }

        public List<SmartAssembliesSettingsVM> GetConfigBaseInfo()
        {
            return Configurations.Select(x => x.Item).ToList();
        }

        /// <summary>
        /// Null when no configuration has that exact name.
        /// </summary>
        public SmartAssembliesSettingsVM GetConfiguration(string name)
        {
            return Configurations.FirstOrDefault(x => x.Item.ConfigurationName == name)?.Item;
        }

        /// <summary>
        /// The configuration named as default, else the first one, else null.
        /// </summary>
        public DeserializedObjectFromFile<SmartAssembliesSettingsVM> GetDefaultConfig()
        {
            return Configurations.FirstOrDefault(x => x.Item.ConfigurationName == DefaultConfigInfo.ConfigurationName)
                ?? Configurations.FirstOrDefault();
        }

        /// <summary>
        /// Each call reads the folder again.
        /// </summary>
        public static AssemblyWorkshopConfigRepository GetRepository()
        {
            return new AssemblyWorkshopConfigRepository(GLOBAL_PARAMETERS.GetDimensioningConfigPath());
        }
    }
}
