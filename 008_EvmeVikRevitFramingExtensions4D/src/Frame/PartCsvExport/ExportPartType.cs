/*
 * Part categories for CSV export, each with a key and an English caption; INVALID is 0, the
 * default, and is captioned -- None --.
 */
using EvmeVik.Revit.WPFStyles.Attributes;

namespace EvmeVik.Revit.FramingExtensions4D.Frame.PartCsvExport
{
    public enum ExportPartType
    {
        [LocalizationKey("globalCaptionNone", "-- None --")]
        INVALID,

        [LocalizationKey("globalCaptionPlaster", "Plaster")]
        Plaster,

        [LocalizationKey("globalCaptionOSB", "OSB")]
        OSB,

        [LocalizationKey("globalCaptionInnerInsulation", "Inner Insulation")]
        InnerInsulation,

        [LocalizationKey("globalCaptionCoreInsulation", "Core Insulation")]
        CoreInsulation,

        [LocalizationKey("globalCaptionOuterInsulation", "Outer Insulation")]
        OuterInsulation,

        /// <summary>
        /// Nails and Tape are the last two values, 6 and 7; members appended after Tape leave the
        /// existing values unchanged.
        /// </summary>
        [LocalizationKey("globalCaptionNails", "Nails")]
        Nails,

        [LocalizationKey("globalCaptionTape", "Tape")]
        Tape
    }
}
