using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop
{
    public static class LocationEnumUtils
    {
        /// <summary>
        /// A rule on top and bottom faces places on the top, the bottom or both; one on side
        /// faces on the left, the right or both; one on end faces at the start, the end or both.
        /// Other rules take every location.
        /// </summary>
        public static bool IsLocationAllowed(Location location, SDRule rule)
        {
            if (rule is LineTopBottomBased || rule is LineTopBottomBasedCopy || rule is LineTopBottomBasedCopy2 ||
                rule is LineTopBottomBasedCopy3 || rule is LineTopBottomBasedCopy4)
                return location == Location.Top || location == Location.Bottom || location == Location.TopAndBottom;
            if (rule is LineSideFaces || rule is LineVerticalSideFaces || rule is PointSideFaces)
                return location == Location.Left || location == Location.Right || location == Location.LeftAndRight;
            if (rule is LineEndFaces || rule is PointEndFaces)
                return location == Location.Start || location == Location.End || location == Location.StartAndEnd;
            return true;
        }
    }
}
