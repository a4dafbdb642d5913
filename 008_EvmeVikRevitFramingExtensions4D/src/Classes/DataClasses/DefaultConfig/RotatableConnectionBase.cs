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

        /// <summary>
        /// How far the frame end is moved along the frame (extended when positive).
        /// </summary>
        public double FrameEndOffset { get; set; }

        /// <summary>
        /// The offset also moves the end point of the frame before it.
        /// </summary>
        public bool MovePreviousFrameEndPoint { get; set; }

        /// <summary>
        /// How far the members across the wall are set off from the side stud.
        /// </summary>
        public double SideStudOffset { get; set; }

        /// <summary>
        /// The vertical distance between the blocks of a join with flat members.
        /// </summary>
        public double BlockingDistance { get; set; }

        /// <summary>
        /// The join's members follow the connected wall.
        /// </summary>
        public bool LinkToWall { get; set; } = true;

        /// <summary>
        /// The join's members are mirrored across the connected wall.
        /// </summary>
        public bool FlipHorizontal { get; set; }
    }
}
