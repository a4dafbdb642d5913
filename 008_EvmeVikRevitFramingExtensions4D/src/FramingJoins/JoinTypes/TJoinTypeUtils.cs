using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Structure;

namespace EvmeVik.Revit.FramingExtensions4D.FramingJoins.JoinTypes
{
    public static class TJoinTypeUtils
    {
        public static bool IsCustomJoin(TJoinType joinType)
        {
            return joinType == TJoinType._CustomJoin;
        }

        /// <summary>
        /// A T join with extra members is offered only where members are framed: not in concrete.
        /// The custom join and joins without extra members are offered everywhere.
        /// </summary>
        public static bool IsConfigurationAllowed(TJoinType joinType, StructuralMaterialType materialType)
        {
            return IsCustomJoin(joinType) || FrameEndTypeUtils.GetMemberCount(joinType.ToString()) == 0 ||
                   materialType != StructuralMaterialType.Concrete;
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
