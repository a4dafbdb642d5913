using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    /// <summary>
    /// The settings of one wall join of a frame (a frame end or a T join).
    /// </summary>
    public class RotatableConnectionBase
    {
        public PlatesSplitInfo PlatesSplitInfo { get; set; } = new PlatesSplitInfo();

        /// <summary>
        /// The end type the join is framed with; _CustomJoin frames it by CustomConnection.
        /// </summary>
        public FrameEndType ConnectionJoinType { get; set; }

        public CustomConnectionBase CustomConnection { get; set; }
    }
}
