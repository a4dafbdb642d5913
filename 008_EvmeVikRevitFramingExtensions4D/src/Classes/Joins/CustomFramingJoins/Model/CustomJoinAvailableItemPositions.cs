using System;
using System.Collections.Generic;
using System.Linq;
using static EvmeVik.Revit.FramingExtensions4D.Forms.MarkupExtensions.MultilangEnumerationExtension;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    public static class CustomJoinAvailableItemPositions
    {
        /// <summary>
        /// The placement choices a join whose members have one place only offers: the standard
        /// one, when the join has only the standard place; otherwise all given.
        /// </summary>
        public static List<EnumerationMember> GetValid(List<EnumerationMember> allPositionTypes, CustomJoinTypeIdentity identity)
        {
            if (!identity.IsOnlyStandardPositionValid())
            {
                return allPositionTypes;
            }

            return allPositionTypes.Where(x => Enum.TryParse(x.Value.ToString(), out JoinItemPossition position) && position == JoinItemPossition.Standart).ToList();
        }
    }
}
