using Ac.Mui;

namespace EvmeVik.Revit.FramingExtensions4D.FramingJoins.JoinTypes
{
    public static class WallJoinTypeUtils
    {
        public static bool IsTJoin(WallJoinType joinType)
        {
            return joinType == WallJoinType.T;
        }

        /// <summary>
        /// The caption of the end type choice of a free end.
        /// </summary>
        public static string GetFreeJoinCaption(WallJoinType joinType)
        {
            return Localization.GetString("globalCaptionFreeEnd" + joinType, "Free End");
        }

        /// <summary>
        /// The caption of the end type choice of a V (angled) join.
        /// </summary>
        public static string GetVJoinCaption(WallJoinType joinType)
        {
            return Localization.GetString("globalCaptionVJoin" + joinType, "V Join");
        }
    }
}
