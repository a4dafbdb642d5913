using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Profile;
using EvmeVik.Revit.FramingExtensions4D.Frame;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins.JoinTypes;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// One end of a frame (left or right) with the studs framed there and the join's settings.
    /// </summary>
    public class EndFrameSegment
    {
        /// <summary>
        /// The end's members, one slot per member of its join, in order; an empty slot holds "".
        /// </summary>
        public List<string> StudUniqueIds { get; set; } = new List<string>();

        /// <summary>
        /// The end the segment is: left (at the frame's start) or right.
        /// </summary>
        public FrameSide Side { get; set; }

        /// <summary>
        /// The centre line of the end's first member (the end line of the frame), running up.
        /// </summary>
        public ProfileCurve ProfileCurve { get; set; }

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
        /// The end of the wall's location line (0 start, 1 end) this frame end stands at: the
        /// frame runs left to right, so its left end is the wall's start unless the wall's line
        /// runs against the frame. A host that is no wall along a line has its left end first.
        /// </summary>
        public int GetWallEnd(Wall wall)
        {
            if (!(wall?.Location is LocationCurve location))
                return Side == FrameSide.Right ? 1 : 0;
            var line = location.Curve;
            var leftToRight = XYZ.BasisZ.CrossProduct(wall.Orientation);
            bool runsLeftToRight = (line.GetEndPoint(1) - line.GetEndPoint(0)).DotProduct(leftToRight) > 0;
            return (Side == FrameSide.Left) == runsLeftToRight ? 0 : 1;
        }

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
