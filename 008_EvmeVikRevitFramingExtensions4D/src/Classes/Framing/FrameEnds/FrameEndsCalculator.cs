using System.Linq;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Frame;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FrameEnds
{
    /// <summary>
    /// Measures of a frame's ends.
    /// </summary>
    public class FrameEndsCalculator
    {
        private readonly WallFramingManager _wallFramingManager;

        public FrameEndsCalculator(WallFramingManager wallFramingManager)
        {
            _wallFramingManager = wallFramingManager;
        }

        /// <summary>
        /// Framing families are inserted on their centre lines and an end's profile curve is the
        /// centre line of its first member, so an end's layout starts half that member's size
        /// along the wall (its width, or its depth when turned) before the curve. 0 for an end
        /// without a custom join.
        /// </summary>
        public double GetSideFamilySymbolOffset(FrameSide side)
        {
            var frame = _wallFramingManager.Frame;
            var end = side == FrameSide.Right ? frame.GetRightEndFrameSegment() : frame.GetLeftEndFrameSegment();
            if (!FrameEndTypeUtils.IsCustomJoin(end.ConnectionConfig.ConnectionJoinType))
                return 0;
            var first = end.ConnectionConfig.CustomConnection?.Definition?.Items.FirstOrDefault();
            if (first == null)
                return 0;
            return (first.JoinItemDefinition.Rotate90 ? first.TypeDefinition.Depth : first.TypeDefinition.Width) / 2;
        }
    }
}
