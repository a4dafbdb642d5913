/*
 * Lists the pairs of framing members, plates, sills and headers, between which a trimmer runs in
 * an opening, each with a key and an English caption; member names say Frame where captions say
 * Plate.
 */
using EvmeVik.Revit.WPFStyles.Attributes;

namespace EvmeVik.Revit.FramingExtensions4D.Frame.FrameElements.Opening
{
    public enum TrimmerType
    {
        /// <summary>
        /// Numbering starts at 1, so values run from 1 for BottomFrameToHeader to 10 for
        /// SillToSplittedHeader. default(TrimmerType) is 0 and matches no member, so a zero value
        /// equals none of the named cases.
        /// </summary>
        [LocalizationKey("labelBottomPlatetoHeader", "Bottom Plate to Header")]
        BottomFrameToHeader = 1,

        [LocalizationKey("labelSilltoHeader", "Sill to Header")]
        SillToHeader,

        [LocalizationKey("labelSilltoTopPlate", "Sill to Top Plate")]
        SillToTopFrame,

        [LocalizationKey("labelBottomPlatetoSill", "Bottom Plate to Sill")]
        BottomFrameToSill,

        [LocalizationKey("labelBottomPlatetoTopPlate", "Bottom Plate to Top Plate")]
        BottomFrameToTopFrame,

        [LocalizationKey("labelHeadertoTopPlate", "Header to Top Plate")]
        HeaderToTopFrame,

        [LocalizationKey("labelSplittedSilltoHeader", "Splitted Sill to Header")]
        SplittedSillToHeader,

        [LocalizationKey("labelSplittedSilltoSplittedHeader", "Splitted Sill to Splitted Header")]
        SplittedSillToSplittedHeader,

        [LocalizationKey("labelBottomPlatetoTopPlateSupport", "Bottom Plate to Top Plate Support")]
        BottomFrameToTopSupportHeader,

        [LocalizationKey("labelSilltoSplittedHeader", "Sill to Splitted Header")]
        SillToSplittedHeader,
    }
}
