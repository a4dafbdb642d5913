using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB.Structure;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins.JoinTypes;

namespace EvmeVik.Revit.FramingExtensions4D.FramingJoins
{
    public static class FrameEndTypeUtils
    {
        public static bool IsCustomJoin(FrameEndType endType)
        {
            return endType == FrameEndType._CustomJoin;
        }

        /// <summary>
        /// An end type with extra members is offered only for a framed (wood) configuration and
        /// not in concrete; the custom join and ends without extra members are offered for every
        /// join kind, configuration and material.
        /// </summary>
        public static bool IsConfigurationAllowed(FrameEndType endType, WallJoinType joinType, ConfigurationType configurationType, StructuralMaterialType materialType)
        {
            return IsCustomJoin(endType) || GetMemberCount(endType.ToString()) == 0 ||
                   (configurationType == ConfigurationType.Wood && materialType != StructuralMaterialType.Concrete);
        }

        /// <summary>
        /// The members the end's join places: its custom join's members, or the extra members its
        /// end type names.
        /// </summary>
        public static int GetTotalBeamCount(EndFrameSegment segment)
        {
            var config = segment.ConnectionConfig;
            if (IsCustomJoin(config.ConnectionJoinType))
                return config.CustomConnection?.Definition?.GetTotalBeamCount() ?? 0;
            return GetMemberCount(config.ConnectionJoinType.ToString());
        }

        /// <summary>
        /// The end types of L joins in the order they are offered: by number of extra members, the
        /// custom join last.
        /// </summary>
        public static List<FrameEndType> GetSortedLJoinEnumValues()
        {
            return Enum.GetValues(typeof(FrameEndType)).Cast<FrameEndType>()
                .OrderBy(x => IsCustomJoin(x))
                .ThenBy(x => GetMemberCount(x.ToString()))
                .ThenBy(x => x.ToString())
                .ToList();
        }

        /// <summary>
        /// The tag of an end type at a join kind, e.g. "L_1Y1X0Z": it names the picture of that
        /// end in the configuration.
        /// </summary>
        public static string GenereateFrameEndTag(FrameEndType endType, WallJoinType joinType)
        {
            return joinType + endType.ToString();
        }

        public static string GenereateFrameEndTag(TJoinType tJoinType, WallJoinType joinType)
        {
            return joinType + tJoinType.ToString();
        }

        /// <summary>
        /// The extra members a coded type name counts (_2Y1X0Z: 3); 0 for names without counts.
        /// </summary>
        internal static int GetMemberCount(string typeName)
        {
            var counts = GetMemberCounts(typeName);
            return counts == null ? 0 : counts[0] + counts[1] + counts[2];
        }

        /// <summary>
        /// The counts along (Y), across (X) and flat (Z) of a coded type name (_2Y1X0Z: 2, 1, 0);
        /// null for names without counts (the custom join).
        /// </summary>
        internal static int[] GetMemberCounts(string typeName)
        {
            var match = Regex.Match(typeName, "^_(\\d+)Y(\\d+)X(\\d+)Z$");
            return match.Success
                ? new[] { int.Parse(match.Groups[1].Value), int.Parse(match.Groups[2].Value), int.Parse(match.Groups[3].Value) }
                : null;
        }
    }
}
