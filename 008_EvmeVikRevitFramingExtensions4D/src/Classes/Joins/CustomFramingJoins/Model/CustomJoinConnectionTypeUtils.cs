/*
 * Extension checks on a custom join's wall connection type, each a plain comparison against enum
 * members.
 */
namespace EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    public static class CustomJoinConnectionTypeUtils
    {
        /// <summary>
        /// A free end, the free end at an L corner included.
        /// </summary>
        public static bool IsFJoin(this CustomJoinConnectionType type)
        {
            return type == CustomJoinConnectionType.F || type == CustomJoinConnectionType.FreeL;
        }

        /// <summary>
        /// True only for FreeL, which IsFJoin also counts as a free end.
        /// </summary>
        public static bool IsFreeLJoin(this CustomJoinConnectionType type)
        {
            return type == CustomJoinConnectionType.FreeL;
        }

        /// <summary>
        /// Only the plain L corner; FreeL returns false here.
        /// </summary>
        public static bool IsLJoin(this CustomJoinConnectionType type)
        {
            return type == CustomJoinConnectionType.L;
        }
    }
}
