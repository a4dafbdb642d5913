/*
 * Subtype choices for LTJoins connections: All at 0 and the default, then Joined and
 * JoinedWithGap, captioned Jointed and Disjointed.
 */
using EvmeVik.Revit.WPFStyles.Attributes;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop
{
    public enum LTJoinsConnectionSubtype
    {
        [LocalizationKey("cLabelLJoinAll", "All")]
        All,

        [LocalizationKey("cLabelLJoinSolidToSolid", "Jointed")]
        Joined,

        [LocalizationKey("cLabelLJoinDisjoinedWithGap", "Disjointed")]
        JoinedWithGap,
    }
}
