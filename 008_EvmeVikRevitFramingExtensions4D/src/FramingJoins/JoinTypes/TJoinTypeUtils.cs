using System;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.FramingExtensions4D.FramingJoins.JoinTypes
{
    public static class TJoinTypeUtils
    {
        public static bool IsCustomJoin(TJoinType joinType)
        {
            return joinType == TJoinType._CustomJoin;
        }

        /// <summary>
        /// The T join types in the order they are offered: by number of extra members, the custom
        /// join last.
        /// </summary>
        public static List<TJoinType> GetSortedEnumValues()
        {
            return Enum.GetValues(typeof(TJoinType)).Cast<TJoinType>()
                .OrderBy(x => IsCustomJoin(x))
                .ThenBy(x => FrameEndTypeUtils.GetMemberCount(x.ToString()))
                .ThenBy(x => x.ToString())
                .ToList();
        }
    }
}
