/*
 * Spacing rules for a layout, each with a key and caption. fixednumber is 2 here but 0 in
 * FixedNumberValue, and FixedSpacing is 4 while MaxDistancerValue.fixeddistance, also captioned
 * Fixed Spacing, is 0; convert between these enums by name or meaning, never by integer.
 */
using EvmeVik.Revit.WPFStyles.Attributes;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop
{
    public enum LayoutRule
    {
        [LocalizationKey("globalCaptionFixedNumberFixedSpacing", "Fixed Number & Fixed Spacing")]
        fixednumberAndfixeddistance,
        [LocalizationKey("labelFixedMaximalSpacing", "Maximal Spacing")]
        fixedmaxdistance,
        [LocalizationKey("labelFixedNumber", "Fixed Number")]
        fixednumber,
        [LocalizationKey("labelFixedNumberAndRelativeToLength", "Fixed Number & Relative to Length")]
        FixedNumberAndRelativeToLength,
        [LocalizationKey("labelFixedSpacing", "Fixed Spacing")]
        FixedSpacing
    }
}
