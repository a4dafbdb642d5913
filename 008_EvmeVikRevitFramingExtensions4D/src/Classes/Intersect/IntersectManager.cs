using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;
using EvmeVik.Geometry.Comparers;
using EvmeVik.Revit.FramingExtensions4D.Classes.Profile;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Intersect
{
    /// <summary>
    /// Crossings of lines with a closed profile (e.g. a host's outline) laid on a frame's plane.
    /// </summary>
    public class IntersectManager
    {
        private readonly List<Curve> _profile;

        public IntersectManager(CurveArray profile, FrameDatumPlane plane)
        {
            // The profile's ends are moved onto the plane, so its lines meet lines on the plane.
            _profile = profile.Cast<Curve>()
                .Select(x => x is Line
                    ? Line.CreateBound(plane.PushPointsOnPlane(x.GetEndPoint(0)), plane.PushPointsOnPlane(x.GetEndPoint(1)))
                    : x)
                .ToList();
        }

        /// <summary>
        /// The points where the line crosses the profile's curves, each point once (points
        /// closer than the tolerance, or 1e-6, count as one, e.g. at a corner).
        /// </summary>
        protected List<XYZ> Intersect(Line line, double tolerance)
        {
            var comparer = new PointEqualityComparer(tolerance > 0 ? tolerance : 1e-6);
            var points = new List<XYZ>();
            foreach (var curve in _profile)
            {
                var point = curve.GetCurvesIntersectionPoint(line);
                if (point != null && !points.Any(x => comparer.Equals(x, point)))
                    points.Add(point);
            }
            return points;
        }
    }
}
