using System.Collections.Generic;
using System.IO;
using EvmeVik.Revit.WPFStyles.Base;
using EvmeVik.Utilities.SerializationUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// One advanced CNC export configuration: element identification, main frame (plates, pads,
    /// rotated plates), sheathing, siding and membrane nailing, trimming and nailer marking. Each
    /// configuration is one XML file, named after it, in the advanced configurations folder.
    /// </summary>
    public class AdvancedConfigVM : BindableBase
    {
        private const string AdvancedConfigurationsFolder = "AdvancedExportConfigurations";

        private string _configurationName;

        public string ConfigurationName { get => _configurationName; set => SetProperty(ref _configurationName, value); }

        public string GUID { get; set; } = System.Guid.NewGuid().ToString();

        public bool IsPedefinedConfig { get; set; }

        public ElementIdNameConfig ElementIdNameSettings { get; set; }

        public MainFrameConfiguration MainFrameConfig { get; set; }

        public SheatingNailingConfig SheatingInteriorNailingSettings { get; set; }

        public SheatingNailingConfig SheatingExteriorNailingSettings { get; set; }

        public List<SidingNailingConfig> SidingNailingSettings { get; set; }

        public MembraneNailingConfig MembraneNailingSettings { get; set; }

        public SheetingTrimmingConfig SheetingTrimmingSettings { get; set; }

        public SidingTrimmingConfig SidingTrimmingSettings { get; set; }

        public NailersMarkingConfig NailersMarkingSettings { get; set; }

        /// <summary>
        /// The folder of the advanced configurations under the CNC configurations folder.
        /// </summary>
        public static string GetPath(string configurationsDirectory)
        {
            return Path.Combine(configurationsDirectory, AdvancedConfigurationsFolder);
        }

        /// <summary>
        /// Reads the configuration saved as fileName in the folder, or null when there is none.
        /// </summary>
        public static AdvancedConfigVM Get(string fileName, string folderPath)
        {
            string filePath = Path.Combine(folderPath, fileName + ".xml");
            if (!File.Exists(filePath))
                return null;

            var config = Serializer.DeserializeXml(typeof(AdvancedConfigVM), filePath, true, false) as AdvancedConfigVM;
            config?.AddMissingConfigItems();
            return config;
        }

        /// <summary>
        /// Writes the configuration into the folder as fileName, or under its own name when fileName
        /// is empty.
        /// </summary>
        public void Persist(string fileName, string folderPath)
        {
            Directory.CreateDirectory(folderPath);
            string name = string.IsNullOrWhiteSpace(fileName) ? ConfigurationName : fileName;
            Serializer.SerializeXml(this, Path.Combine(folderPath, name + ".xml"));
        }

        /// <summary>
        /// Gives every settings group that a file saved before it existed lacks its new default, so
        /// older configurations open with all groups.
        /// </summary>
        public void AddMissingConfigItems()
        {
            ElementIdNameSettings = ElementIdNameSettings ?? ElementIdNameConfig.InitNew();
            MainFrameConfig = MainFrameConfig ?? MainFrameConfiguration.InitNew();
            SheatingInteriorNailingSettings = SheatingInteriorNailingSettings ?? SheatingNailingConfig.InitNew();
            SheatingExteriorNailingSettings = SheatingExteriorNailingSettings ?? SheatingNailingConfig.InitNew();
            if (SidingNailingSettings == null || SidingNailingSettings.Count == 0)
                SidingNailingSettings = new List<SidingNailingConfig> { SidingNailingConfig.InitNew() };
            MembraneNailingSettings = MembraneNailingSettings ?? MembraneNailingConfig.InitNew();
            SheetingTrimmingSettings = SheetingTrimmingSettings ?? SheetingTrimmingConfig.InitNew();
            SidingTrimmingSettings = SidingTrimmingSettings ?? SidingTrimmingConfig.InitNew();
            NailersMarkingSettings = NailersMarkingSettings ?? NailersMarkingConfig.InitNew();
        }
    }
}
