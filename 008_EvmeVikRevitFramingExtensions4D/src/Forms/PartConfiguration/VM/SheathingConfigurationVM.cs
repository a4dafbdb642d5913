using EvmeVik.Repository.Configuration;
using EvmeVik.Revit.FramingExtensions4D.Classes.Parts.PartAnalysis.CncNailing;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.Model;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.TabsSettings;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.SheetingDimensions;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>
    /// The configuration of wall sheathing, page by page of the sheathing configuration tree; most
    /// pages hold the inner and the outer sheathing apart.
    /// </summary>
    public class SheathingConfigurationVM : IXmlConfiguration, IXmlConfigurationWithPersistance<SheathingConfigurationVM>
    {
        public SheatingDimensions SheatingDimensionSettings { get; set; } = new SheatingDimensions();

        public InnerOuterSheathingSettings<SheathingLayoutSettings> SheatingLayoutSettings { get; set; } = new InnerOuterSheathingSettings<SheathingLayoutSettings>();

        public PartSplitSettings SplitSettings { get; set; } = new PartSplitSettings();

        public InnerOuterSheathingSettings<SheathingMarks> SheatingMarkSettings { get; set; } = new InnerOuterSheathingSettings<SheathingMarks>();

        public InnerOuterSheathingSettings<AdditionalOpeningOffset> AdditionalOpeningOffsets { get; set; } = new InnerOuterSheathingSettings<AdditionalOpeningOffset>();

        public SheathingCornerConnectionSettings LConnectionSettings { get; set; } = new SheathingCornerConnectionSettings();

        public SheathingCornerConnectionSettings VConnectionSettings { get; set; } = new SheathingCornerConnectionSettings();

        public SheathingFreeEndConnectionSettings FreeEndConnectionSettings { get; set; } = new SheathingFreeEndConnectionSettings();

        public TConnectionSet TConnectionSettings { get; set; } = new TConnectionSet();

        public CncNailingConfiguration CncNailingSettings { get; set; } = new CncNailingConfiguration();
    }
}
