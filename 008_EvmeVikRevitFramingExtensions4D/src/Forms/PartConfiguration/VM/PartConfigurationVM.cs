/*
 * Holds the settings of the single layer part tree. Each page has one instance, built by its
 * property initializer, so the new T() that the window shower falls back on already has every
 * group. Captions and hover image keys are XmlIgnore, so they are not saved. InitDisplayAttributes
 * must fill them after the settings are loaded.
 */
using EvmeVik.Repository.Configuration;
using EvmeVik.Revit.FramingExtensions4D.Classes.Parts.PartAnalysis.CncNailing;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.Model;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.TabsSettings;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.SheetingDimensions;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>
    /// The configuration of single layer parts (not sheathing): every page of the part tree, each
    /// held once.
    /// </summary>
    public class PartConfigurationVM : IXmlConfiguration, IXmlConfigurationWithPersistance<PartConfigurationVM>
    {
        public SheatingDimensions SheatingDimensionSettings { get; set; } = new SheatingDimensions();

        public SheathingLayoutSettings SheatingLayoutSettings { get; set; } = new SheathingLayoutSettings();

        /// <summary>
        /// The SplitS value inside starts out null. It is created later, not here.
        /// </summary>
        public PartSplitSettings SplitSettings { get; set; } = new PartSplitSettings();

        public SheathingMarks SheatingMarkSettings { get; set; } = new SheathingMarks();

        public SheathingOpeningOffset AdditionalOpeningOffsets { get; set; } = new SheathingOpeningOffset();

        /// <summary>
        /// L and V corners use the same type but separate instances, so each corner kind keeps its
        /// own outer and inner corner settings.
        /// </summary>
        public PartCornerConnectionSettings LConnectionSettings { get; set; } = new PartCornerConnectionSettings();

        public PartCornerConnectionSettings VConnectionSettings { get; set; } = new PartCornerConnectionSettings();

        public PartFreeEndConnectionSettings FreeEndConnectionSettings { get; set; } = new PartFreeEndConnectionSettings();

        /// <summary>
        /// Single parts keep one connection setting for T junctions, unlike the sheathing
        /// configuration's TConnectionSet.
        /// </summary>
        public PartConnectionSettings TConnectionSettings { get; set; } = new PartConnectionSettings();

        public CncNailingConfiguration CncNailingSettings { get; set; } = new CncNailingConfiguration();

        /// <summary>
        /// Sets the captions and hover image keys of the part pages (not saved with the settings).
        /// </summary>
        public void InitDisplayAttributes()
        {
            SheatingDimensionSettings.InitDisplayAttributes(true);
            // Each corner call captions its outer and inner corner groups. The free end call
            // captions the start-end, free start and free end groups.
            LConnectionSettings.InitDisplayAttributes();
            VConnectionSettings.InitDisplayAttributes();
            FreeEndConnectionSettings.InitDisplayAttributes();
        }
    }
}
