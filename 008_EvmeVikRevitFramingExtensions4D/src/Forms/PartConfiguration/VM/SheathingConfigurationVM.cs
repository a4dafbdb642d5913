/*
 * Holds the sheathing tree settings. Pages with one tab per side get an
 * InnerOuterSheathingSettings pair, and the other pages get a single group. Every property starts
 * with a new instance, so a freshly made object has no null groups.
 */
using EvmeVik.Repository.Configuration;
using EvmeVik.Revit.FramingExtensions4D.Classes.Parts.PartAnalysis.CncNailing;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.Model;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.TabsSettings;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.SheetingDimensions;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>
    /// The sheathing configuration: every page of the sheathing tree, each held for the inner and
    /// the outer sheathing where the page has one tab per side.
    /// </summary>
    public class SheathingConfigurationVM : IXmlConfiguration, IXmlConfigurationWithPersistance<SheathingConfigurationVM>
    {
        public SheatingDimensions SheatingDimensionSettings { get; set; } = new SheatingDimensions();

        /// <summary>
        /// The pair builds both sides with new T(), so the inner and outer layouts are separate
        /// objects. Its InitDisplayAttributes captions a side only when T derives from
        /// UiGroupCaption, as SheathingLayoutSettings does.
        /// </summary>
        public InnerOuterSheathingSettings<SheathingLayoutSettings> SheatingLayoutSettings { get; set; } = new InnerOuterSheathingSettings<SheathingLayoutSettings>();

        public InnerOuterSheathingSettings<SheathingMarks> SheatingMarkSettings { get; set; } = new InnerOuterSheathingSettings<SheathingMarks>();

        public InnerOuterSheathingSettings<SheathingOpeningOffset> AdditionalOpeningOffsets { get; set; } = new InnerOuterSheathingSettings<SheathingOpeningOffset>();

        /// <summary>
        /// Holds four corner groups: the inner and outer sheathing, each at the outer and at the
        /// inner corner.
        /// </summary>
        public SheathingCornerConnectionSettings LConnectionSettings { get; set; } = new SheathingCornerConnectionSettings();

        public SheathingCornerConnectionSettings VConnectionSettings { get; set; } = new SheathingCornerConnectionSettings();

        public SheathingFreeEndConnectionSettings FreeEndConnectionSettings { get; set; } = new SheathingFreeEndConnectionSettings();

        public TConnectionSet TConnectionSettings { get; set; } = new TConnectionSet();

        public CncNailingConfiguration CncNailingSettings { get; set; } = new CncNailingConfiguration();
    }
}
