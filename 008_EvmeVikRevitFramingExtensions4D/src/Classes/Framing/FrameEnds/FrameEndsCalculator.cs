using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Profile;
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
        /// The profile curve of the end at that side: up the host's box at that end of its
        /// location line, moved in by the family symbol offset so the end's first member stands
        /// flush with the end. Null for a host without a location line.
        /// </summary>
        public ProfileCurve GetSideProfileCurve(FrameSide side)
        {
            var host = _wallFramingManager.FrameHost.GetParentHostOrMainElement();
            if (!(host.Location is LocationCurve location))
                return null;
            var box = host.get_BoundingBox(null);
            var leftToRight = _wallFramingManager.FrameHost.Fv.LeftToRight;
            XYZ start = location.Curve.GetEndPoint(0), end = location.Curve.GetEndPoint(1);
            bool startIsLeft = (end - start).DotProduct(leftToRight) > 0;
            var endPoint = (side == FrameSide.Right) == startIsLeft ? end : start;
            var inward = side == FrameSide.Right ? leftToRight.Negate() : leftToRight;
            var foot = endPoint + inward * GetSideFamilySymbolOffset(side);
            return new ProfileCurve(Line.CreateBound(new XYZ(foot.X, foot.Y, box.Min.Z), new XYZ(foot.X, foot.Y, box.Max.Z)));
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
