using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvmeVik.Repository.Common;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.CncExporter.DataClasses
{
    /// <summary>
    /// The CNC export configurations of the framing tool's CNC folder, and which one is the default
    /// (kept in the folder's _Default_Configuration.xml).
    /// </summary>
    public class CncConfigRepositoryDummy
    {
        private const string DefaultRecordFile = "_Default_Configuration.xml";

        public CncConfigRepositoryDummy()
        {
            string folder = Path.Combine(ConfigurationRepositoryPathUtils.GetFramingToolsMainToolFolder(), "CNC Configurations");
            DefaultConfigInfo = DefaultConfigurationNameProvider.GetDefaultConfigInfo(folder);
            Configurations = new SerializedTypeProvider(folder) { ExcludeNames = new List<string> { DefaultRecordFile } }
                .GetObjectsAndFileInfoFromPath<CncConfig>(true);
        }

        public DefaultConfigurationNameProvider DefaultConfigInfo { get; }

        public List<DeserializedObjectFromFile<CncConfig>> Configurations { get; }

        /// <summary>
        /// The configuration named as default, else the first one, else null.
        /// </summary>
        public DeserializedObjectFromFile<CncConfig> GetDefaultConfig()
        {
            return Configurations.FirstOrDefault(x => x.Item.ConfigurationName == DefaultConfigInfo.ConfigurationName)
                   ?? Configurations.FirstOrDefault();
        }
    }
}
