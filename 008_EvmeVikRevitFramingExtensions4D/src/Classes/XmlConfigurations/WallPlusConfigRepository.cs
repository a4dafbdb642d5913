using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Utilities.SerializationUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.XmlConfigurations
{
    /// <summary>
    /// The framing configurations, one XML file each ("&lt;name&gt;.xml") in the framing tool's
    /// "Framing Configurations" folder.
    /// </summary>
    public class WallPlusConfigRepository
    {
        public List<FrameConfigurationInfo> Configurations { get; } = new List<FrameConfigurationInfo>();

        public static string GetPath()
        {
            return Path.Combine(ConfigurationRepositoryPathUtils.GetFramingToolsMainToolFolder(), "Framing Configurations");
        }

        /// <summary>
        /// The configurations stored now; none when the folder does not exist yet.
        /// </summary>
        public static WallPlusConfigRepository GetConfigurationsRepository()
        {
            var repository = new WallPlusConfigRepository();
            if (!Directory.Exists(GetPath()))
                return repository;

            foreach (var file in Directory.GetFiles(GetPath(), "*.xml").OrderBy(x => x))
                repository.Configurations.Add((FrameConfigurationInfo)Serializer.DeserializeXml(typeof(FrameConfigurationInfo), file, false, false));
            return repository;
        }

        /// <summary>
        /// Writes the configuration under its name, replacing one of the same name.
        /// </summary>
        public static void Save(FrameConfigurationInfo configuration)
        {
            Serializer.SerializeXml(configuration, Path.Combine(GetPath(), configuration.ConfigurationName + ".xml"));
        }
    }
}
