using System.Collections.Generic;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins.JoinTypes;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// One end of a frame (left or right) with the studs framed there and the join's settings.
    /// </summary>
    public class EndFrameSegment
    {
        public List<string> StudUniqueIds { get; set; } = new List<string>();

        public RotatableConnectionBase ConnectionConfig { get; set; } = new RotatableConnectionBase();

        public FrameEndType EndType { get; set; }

        /// <summary>
        /// The kind of wall join at this end.
        /// </summary>
        public WallJoinType JoinType { get; set; } = WallJoinType.F;

        /// <summary>
        /// The end's members are framed turned by 180 degrees.
        /// </summary>
        public bool Rotate180 { get; set; }

        /// <summary>
        /// The join settings a configuration's wall defaults hold for a kind of wall join.
        /// </summary>
        public static RotatableConnectionBase PickConnectionConfigFromDefaultConfiguration(DefaultWallFrameInfo defaultWallFrame, WallJoinType joinType)
        {
            switch (joinType)
            {
                case WallJoinType.L:
                    return defaultWallFrame.LConnectionConfig;
                case WallJoinType.LI:
                    return defaultWallFrame.LConnectionConfigInternal;
                case WallJoinType.T:
                    return defaultWallFrame.TConnectionConfig;
                case WallJoinType.F:
                    return defaultWallFrame.FConnectionConfig;
                default:
                    return defaultWallFrame.VConnectionConfig;
            }
        }
    }
}
