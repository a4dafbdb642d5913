using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;
using EvmeVik.Geometry.Comparers;
using EvmeVik.GeometryAnalyzer.ValueObjects;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.Split.Strategies.PartIntersections
{
    /// <summary>
    /// Crossings of splitting lines with a part's outline, on the plane of its front face.
    /// </summary>
    public class PartProfileWithInnerProfilesIntersector : IIntersectionCheck
    {
        private readonly List<Curve> _profile;
        private readonly Plane _plane;

        public PartProfileWithInnerProfilesIntersector(Part part, FrameVectorBase fv)
        {
            List<List<Curve>> innerLoops;
            _profile = PartAnalyzer.GetPartProfile(part, fv, out innerLoops);
            var face = part.GetBiggestFaceByDirection(fv.Normal, false);
            _plane = face == null ? null : Plane.CreateByNormalAndOrigin(face.FaceNormal, face.Origin);
        }

        /// <summary>
        /// True when the line crosses the outline at two points or more, so it runs through the
        /// part from edge to edge.
        /// </summary>
        public bool Intersects(Line line)
        {
            return line != null && Crossings(line).Count >= 2;
        }

        /// <summary>
        /// The lines of all not among the chosen ones that meet the outline at one point only (a
        /// line ending inside the part, or touching a corner).
        /// </summary>
        public List<SplittingCurve> IntersectsInOnePoint(List<SplittingCurve> chosen, List<SplittingCurve> all)
        {
            return all.Where(x => !chosen.Contains(x) && x.SplitCurve is Line line && Crossings(line).Count == 1).ToList();
        }

        /// <summary>
        /// The distinct points where the line, brought onto the face's plane, meets the outline.
        /// </summary>
        public List<XYZ> Crossings(Line line)
        {
            var points = new List<XYZ>();
            if (_plane == null)
                return points;

            var onPlane = line.IsBound
                ? Line.CreateBound(ProjectionUtils.PointProjectionOnPlane(_plane, line.GetEndPoint(0)), ProjectionUtils.PointProjectionOnPlane(_plane, line.GetEndPoint(1)))
                : Line.CreateUnbound(ProjectionUtils.PointProjectionOnPlane(_plane, line.Origin), line.Direction);
            var comparer = new PointEqualityComparer();
            foreach (var curve in _profile)
            {
                var point = curve.GetCurvesIntersectionPoint(onPlane);
                if (point != null && !points.Any(x => comparer.Equals(x, point)))
                    points.Add(point);
            }
            return points;
        }
    }
}
