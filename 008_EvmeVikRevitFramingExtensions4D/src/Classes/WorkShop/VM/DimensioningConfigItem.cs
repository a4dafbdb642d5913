using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions;
using EvmeVik.Revit.FramingExtensions4D.Classes.XmlConfigurations;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM
{
    /// <summary>
    /// The dimensioning configuration a workshop view is dimensioned with: its GUID ("-1" for
    /// none) and the configurations offered.
    /// </summary>
    public class DimensioningConfigItem
    {
        public GuidAndName DimensioningGUID { get; set; } = new GuidAndName("-1", "-1");

        [XmlIgnore]
        public List<GuidAndName> AllTemplates { get; set; }

        /// <summary>
        /// The dimensioning configurations a workshop view can use, by name, with a "none" entry
        /// with GUID "-1": the smart assemblies setups in the smart assemblies tool, else the smart
        /// dimension configurations.
        /// </summary>
        public static List<GuidAndName> GetAllDimensioningConfigs(Document doc)
        {
            var configs = GLOBAL_SETTINGS.IsSmartAssembliesTool
                ? AssemblyWorkshopConfigRepository.GetRepository().GetConfigBaseInfo().Select(x => new GuidAndName(x.GUID, x.ConfigurationName)).ToList()
                : SmartDimensionConfigurationRepository.GetRepository(doc).Get().Select(x => new GuidAndName(x.ID.ToString(), x.Name)).ToList();
            configs.Add(new GuidAndName("-1", Ac.Mui.Localization.GetString("globalListItemNone", "-- None --")));
            return configs.OrderBy(x => x.Name).ToList();
        }

        /// <summary>
        /// Offers the configurations; a saved one that is not among them becomes none.
        /// </summary>
        public void SetAllTemplates(List<GuidAndName> templates)
        {
            AllTemplates = templates;
            if (templates != null && (DimensioningGUID == null || templates.All(x => x.GUID != DimensioningGUID.GUID)))
            {
                DimensioningGUID = templates.FirstOrDefault(x => x.GUID == "-1") ?? new GuidAndName("-1", "-1");
            }
        }
    }
}
