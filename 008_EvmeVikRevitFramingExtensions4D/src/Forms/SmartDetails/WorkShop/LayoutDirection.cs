/*
 * Defines a full and a reduced layout-direction enum whose shared members line up by value: Center
 * 0, End 1, Start 2 and StartEnd 3 in both, as in Justification.
 */
using EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop
{
    /// <summary>
    /// ByGravityPoint at 4 also matches Justification, but ConnectedEnd, ConnectionCenter,
    /// RealIntersection and Free (5 to 8) exist only here, so casting them to LayoutDirectionSimple
    /// or Justification yields unnamed values.
    /// </summary>
    public enum LayoutDirection
    {
        [Localized("globalCaptionCenter", "Center")]
        Center,
        [Localized("globalCaptionEnd", "End")]
        End,
        [Localized("globalCaptionStart", "Start")]
        Start,
        [Localized("globalCaptionStartEndenum", "Start End")]
        StartEnd,
        [Localized("globalCaptionByGravityPoint", "By Gravity Point")]
        ByGravityPoint,
        [Localized("globalCaptionConnectedEnd", "Connected End")]
        ConnectedEnd,
        [Localized("globalCaptionConnectionCenter", "Connection Center")]
        ConnectionCenter,
        /// <summary>
        /// RealIntersection uses the key globalCaptionConnectionCenterxx and is captioned
        /// Intersection.
        /// </summary>
        [Localized("globalCaptionConnectionCenterxx", "Intersection")]
        RealIntersection,
        [Localized("globalCaptionFree", "Free")]
        Free,
    }

    /// <summary>
    /// Repeats the first four members with the same keys, so those four convert by cast or by name.
    /// </summary>
    public enum LayoutDirectionSimple
    {
        [Localized("globalCaptionCenter", "Center")]
        Center,
        [Localized("globalCaptionEnd", "End")]
        End,
        [Localized("globalCaptionStart", "Start")]
        Start,
        [Localized("globalCaptionStartEndenum", "Start End")]
        StartEnd,
    }
}
