using System.IO;
using System.Xml.Serialization;
using EvmeVik.Utilities.SerializationUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
using EvmeVik.Revit.WPFStyles.Base;
using Prism.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>
    /// One smart assemblies configuration: how the views of an assembly are dimensioned (main
    /// element sides, positioning rule, non-standard cuts, hosted details, rebar, priorities and
    /// notes). The configuration tree window edits it.
    /// </summary>
    public class SmartAssembliesSettingsVM : BindableBase
    {
        private string _configurationName;
        private bool _hideOldUiOptions;
        private bool _joinNonStandartCuts;
        private DimensionPositioningRules _positioningRule;

        [XmlIgnore]
        public IEventAggregator _eventAggregator;

        public string ConfigurationName { get => _configurationName; set => SetProperty(ref _configurationName, value); }

        public string GUID { get; set; }

        public bool IsPedefinedConfig { get; set; }

        public bool HideOldUiOptions { get => _hideOldUiOptions; set => SetProperty(ref _hideOldUiOptions, value); }

        public bool JoinNonStandartCuts { get => _joinNonStandartCuts; set => SetProperty(ref _joinNonStandartCuts, value); }

        public DimensionPositioningRules PositioningRule { get => _positioningRule; set => SetProperty(ref _positioningRule, value); }

        public MainElementPriorities MainElementPriorities { get; set; } = new MainElementPriorities();

        public VisibilitySettings VisibilityMainElement { get; set; } = new VisibilitySettings();

        public SmartAssembliesSettingsGroup VisibilitySteelDetails { get; set; } = new SmartAssembliesSettingsGroup();

        public SmartAssembliesSettingsGroup VisibilityConcreteDetails { get; set; } = new SmartAssembliesSettingsGroup();

        public SmartAssembliesSettingsGroup MainElementSplitOnEquality { get; set; } = new SmartAssembliesSettingsGroup();

        public SmartAssembliesSettingsGroup HostedSteelSplitOnEquality { get; set; } = new SmartAssembliesSettingsGroup();

        public SmartAssembliesSettingsGroup HostedConcreteSplitOnEquality { get; set; } = new SmartAssembliesSettingsGroup();

        public SmartAssembliesSettingsGroup RebarsSplitOnEquality { get; set; } = new SmartAssembliesSettingsGroup();

        public RebarSettings RebarSettings { get; set; } = new RebarSettings();

        public DimensionPrioritySettings DimesnionPrioritys { get; set; } = new DimensionPrioritySettings();

        /// <summary>
        /// The dimension types of the dimensions and of the total dimensions.
        /// </summary>
        public DimensionTypeConfigItem CommonDimensionType { get; set; } = new DimensionTypeConfigItem();

        public DimensionTypeConfigItem TotalDimensionType { get; set; } = new DimensionTypeConfigItem();

        public SmartDimensionSettings SmartDimensionSettings { get; set; } = new SmartDimensionSettings();

        /// <summary>
        /// Writes the setup to "&lt;name&gt;.xml" in the dimensioning configuration folder; without
        /// a name, under its own ConfigurationName. The stored ConfigurationName is not changed.
        /// </summary>
        public void Persist(string name = null)
        {
            Directory.CreateDirectory(GLOBAL_PARAMETERS.GetDimensioningConfigPath());
            Serializer.SerializeXml(this, Path.Combine(GLOBAL_PARAMETERS.GetDimensioningConfigPath(), (name ?? ConfigurationName) + ".xml"));
        }

        /// <summary>
        /// The setup stored as "&lt;name&gt;.xml", or null when there is none or it can't be read.
        /// </summary>
        public static SmartAssembliesSettingsVM Get(string name)
        {
            string path = Path.Combine(GLOBAL_PARAMETERS.GetDimensioningConfigPath(), name + ".xml");
            return File.Exists(path) ? Serializer.DeserializeXml(typeof(SmartAssembliesSettingsVM), path, true, false) as SmartAssembliesSettingsVM : null;
        }
    }
}
