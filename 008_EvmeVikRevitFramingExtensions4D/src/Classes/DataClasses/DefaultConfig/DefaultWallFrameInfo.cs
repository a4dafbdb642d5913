/*
 * Holds a configuration's wall join defaults as settable properties, and each connection config
 * starts as a new RotatableConnectionBase, so a fresh instance has none null. GetFrameEndType and
 * SetFrameEndType route a WallJoinType to the same property, so a value set for a join type is
 * read back for it. The two connection getters hand the choice of connection settings to
 * EndFrameSegment.
 */
using EvmeVik.Revit.FramingExtensions4D.FramingJoins;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins.JoinTypes;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    /// <summary>
    /// A configuration's wall join defaults: for each kind of wall join (outer and inner L corner,
    /// T, free end, V) the end type and the join's settings.
    /// </summary>
    public class DefaultWallFrameInfo
    {
        public FrameEndType LJoinType { get; set; }

        public FrameEndType LJoinTypeInternal { get; set; }

        public FrameEndType FJoinType { get; set; }

        public FrameEndType VJoinType { get; set; }

        public TJoinType TJoinType { get; set; }

        public RotatableConnectionBase LConnectionConfig { get; set; } = new RotatableConnectionBase();

        public RotatableConnectionBase LConnectionConfigInternal { get; set; } = new RotatableConnectionBase();

        public RotatableConnectionBase FConnectionConfig { get; set; } = new RotatableConnectionBase();

        public RotatableConnectionBase VConnectionConfig { get; set; } = new RotatableConnectionBase();

        public RotatableConnectionBase TConnectionConfig { get; set; } = new RotatableConnectionBase();

        public RotatableConnectionBase GetFConnectionConfig(WallJoinType joinType)
        {
            // Both connection getters pass this configuration and the join type to the same
            // picker, so which settings come back depends only on joinType.
            return EndFrameSegment.PickConnectionConfigFromDefaultConfiguration(this, joinType);
        }

        public RotatableConnectionBase GetVConnectionConfig(WallJoinType joinType)
        {
            return EndFrameSegment.PickConnectionConfigFromDefaultConfiguration(this, joinType);
        }

        /// <summary>
        /// The end type of a frame end at this kind of join; a T join has its own TJoinType.
        /// </summary>
        public FrameEndType GetFrameEndType(WallJoinType joinType)
        {
            // L, LI and V each read their own end type; every other join type, T included, falls
            // to FJoinType.
            switch (joinType)
            {
                case WallJoinType.L:
                    return LJoinType;
                case WallJoinType.LI:
                    return LJoinTypeInternal;
                case WallJoinType.V:
                    return VJoinType;
                default:
                    return FJoinType;
            }
        }

        public void SetFrameEndType(WallJoinType joinType, FrameEndType endType)
        {
            // Uses the same mapping as GetFrameEndType, so setting the end type for any unlisted
            // join type, T among them, overwrites FJoinType and changes what every other unlisted
            // type reads.
            switch (joinType)
            {
                case WallJoinType.L:
                    LJoinType = endType;
                    break;
                case WallJoinType.LI:
                    LJoinTypeInternal = endType;
                    break;
                case WallJoinType.V:
                    VJoinType = endType;
                    break;
                default:
                    FJoinType = endType;
                    break;
            }
        }
    }
}
