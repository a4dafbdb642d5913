using System;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins.JoinTypes;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.CustomJoins.Migrate.FrameJoins
{
    /// <summary>
    /// Builds the custom join that frames a T join as an older (manual) T join type did.
    /// </summary>
    public class MigrateTJoinsToCustom
    {
        /// <summary>
        /// Every T join type known here is already custom, so none converts.
        /// </summary>
        public CustomConnectionBase GetCustomFromObsoleteManual(TJoinType joinType, RotatableConnectionBase connection)
        {
            throw new NotSupportedException(joinType + " is not an older T join type.");
        }
    }
}
