using System;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.CustomJoins.Migrate.FrameJoins
{
    /// <summary>
    /// Builds the custom join that frames a frame end as an older (manual) end type did.
    /// </summary>
    public class MigrateFrameEndsToCustom
    {
        /// <summary>
        /// An end with no extra members becomes a custom join with no members; the join's settings
        /// stay on the connection.
        /// </summary>
        public CustomConnectionBase GetCustomFromObsoleteManual(FrameEndType endType, RotatableConnectionBase connection)
        {
            switch (endType)
            {
                case FrameEndType._0Y0X0Z:
                    return new CustomConnectionBase();
                default:
                    throw new NotSupportedException(endType + " is not an older end type.");
            }
        }
    }
}
