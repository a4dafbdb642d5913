using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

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

            var serializer = new XmlSerializer(typeof(FrameConfigurationInfo));
            foreach (var file in Directory.GetFiles(GetPath(), "*.xml").OrderBy(x => x))
                using (var reader = File.OpenText(file))
                    repository.Configurations.Add((FrameConfigurationInfo)serializer.Deserialize(reader));
            return repository;
        }

        /// <summary>
        /// Writes the configuration under its name, replacing one of the same name.
        /// </summary>
        public static void Save(FrameConfigurationInfo configuration)
        {
            Directory.CreateDirectory(GetPath());
            using (var writer = File.CreateText(Path.Combine(GetPath(), configuration.ConfigurationName + ".xml")))
                new XmlSerializer(typeof(FrameConfigurationInfo)).Serialize(writer, configuration);
        }
    }
}
