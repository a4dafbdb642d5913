/*
 * Classifies the split-near-opening options by whether a split is required and whether a nearest
 * stud or king element must be found.
 */
namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.Model
{
    public static class SplitVerticallyNearOpeningTypeExtensions
    {
        public static bool IsSplitRequired(this SplitVerticalyNearOpeningType enu)
        {
            return enu == SplitVerticalyNearOpeningType.OnOpeningSide ||
                   enu == SplitVerticalyNearOpeningType.OnNearestStud ||
                   enu == SplitVerticalyNearOpeningType.OnNearestKing;
        }
        /// <summary>
        /// Every value that returns true here also returns true from IsSplitRequired, while
        /// OnOpeningSide splits without needing a nearest element.
        /// </summary>
        public static bool IsNearestElementRequired(this SplitVerticalyNearOpeningType enu)
        {
            return enu == SplitVerticalyNearOpeningType.OnNearestStud ||
                   enu == SplitVerticalyNearOpeningType.OnNearestKing;
        }
    }
}
