using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.GeometryAnalyzer.ValueObjects;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.Split.Strategies.PartIntersections
{
    /// <summary>
    /// Turns a frame segment's line into a line dividing a part from edge to edge.
    /// </summary>
    public class PartProfileIntersectorForNRounds
    {
        private readonly PartProfileWithInnerProfilesIntersector _intersector;

        public PartProfileIntersectorForNRounds(Part part, FrameVectorBase fv)
        {
            _intersector = new PartProfileWithInnerProfilesIntersector(part, fv);
        }

        /// <summary>
        /// When the line's extension crosses the part's outline, the splitting curve runs between
        /// the outermost crossings (the line clipped or lengthened to the outline); else it is the
        /// line itself.
        /// </summary>
        public SplittingCurve GetSplitingCurve(Line line, string tag)
        {
            var crossings = _intersector.Crossings(Line.CreateUnbound(line.GetEndPoint(0), line.Direction));
            if (crossings.Count < 2)
                return new SplittingCurve(line, tag);

            var ordered = crossings.OrderBy(x => line.Direction.DotProduct(x - line.GetEndPoint(0))).ToList();
            return new SplittingCurve(Line.CreateBound(ordered.First(), ordered.Last()), tag);
        }
    }
}
