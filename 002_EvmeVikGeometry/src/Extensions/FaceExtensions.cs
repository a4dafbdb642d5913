/*
 * Gathers edge points and solid faces, keeps the points lying between two planar faces, and finds
 * the segments where one planar face meets others. For each non-parallel planar face,
 * CollectIntersections builds the common line with PointOnBothPlanes, cuts it into the ranges
 * inside each face with InsideIntervals, and keeps the overlaps found by Intersect. All ranges are
 * distances along one unit direction from one shared origin, so the two faces' ranges compare
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Geometry.Extensions
{
    /// <summary>
    /// Reads the points of faces and where planar faces meet.
    /// </summary>
    public static class FaceExtensions
    {
        private const double Tolerance = 1e-6;

        /// <summary>
        /// The points along the edges of all faces (corners, and arcs by their tessellation).
        /// </summary>
        public static List<XYZ> GetPointsOfFaceEadges(this IEnumerable<Face> faces)
        {
            var points = new List<XYZ>();
            foreach (Face face in faces)
            {
                foreach (EdgeArray loop in face.EdgeLoops)
                {
                    // Each edge's tessellation holds its own end points, so a corner shared by two
                    // edges is added twice; the list is not deduplicated.
                    foreach (Edge edge in loop)
                        points.AddRange(edge.Tessellate());
                }
            }
            return points;
        }

        /// <summary>
        /// All faces of the element's solids.
        /// </summary>
        public static List<Face> GetFacesAll(this Element element)
        {
            return SolidUtilities.GetSolids(element).GetFaces();
        }

        /// <summary>
        /// The faces of all solids.
        /// </summary>
        public static List<Face> GetFaces(this IEnumerable<Solid> solids)
        {
            return solids.SelectMany(s => s.Faces.Cast<Face>()).ToList();
        }

        /// <summary>
        /// The points lying between the planes of the two planar faces (on either plane too).
        /// </summary>
        public static List<XYZ> FindPointsBetweenFaces(this IEnumerable<XYZ> points, Face face1, Face face2)
        {
            Plane plane1 = FaceUtils.GetPlane(face1), plane2 = FaceUtils.GetPlane(face2);
            // A curved face has no plane, so no points are returned.
            if (plane1 == null || plane2 == null)
                return new List<XYZ>();
            return points.Where(p =>
            {
                // d1 is the point's signed height over the first plane and d2 the second plane's
                // origin's height; a point is kept when d1 lies between 0 and d2 in either order,
                // within the tolerance. Example: first plane z = 0 facing +Z, second origin at z =
                // 3, so z = 1.5 is kept and z = -1 is dropped.
                double d1 = PlaneUtils.GetSignedDistance(plane1, p);
                double d2 = PlaneUtils.GetSignedDistance(plane1, plane2.Origin);
                return d1 >= -Tolerance && d1 <= d2 + Tolerance || d1 <= Tolerance && d1 >= d2 - Tolerance;
            }).ToList();
        }

        /// <summary>
        /// The segments where the planar face meets each of the other planar faces.
        /// </summary>
        public static List<Curve> CollectIntersections(this Face face, IEnumerable<Face> faces)
        {
            var result = new List<Curve>();
            if (!(face is PlanarFace planar))
                return result;
            foreach (PlanarFace other in faces.OfType<PlanarFace>())
            {
                // The face may be in the list itself, and meeting itself would yield its whole
                // outline.
                if (ReferenceEquals(other, planar))
                    continue;
                XYZ direction = planar.FaceNormal.CrossProduct(other.FaceNormal);
                // Parallel or coplanar faces give a near-zero cross product and have no single
                // line where they meet.
                if (direction.GetLength() < Tolerance)
                    continue;
                direction = direction.Normalize();
                XYZ origin = PointOnBothPlanes(planar, other, direction);
                // A segment survives only where the line is inside both faces at once.
                var inside = Intersect(InsideIntervals(planar, origin, direction), InsideIntervals(other, origin, direction));
                foreach (var interval in inside)
                {
                    // Overlaps of next to no length, such as faces touching at one point, make no
                    // line.
                    if (interval.Item2 - interval.Item1 > Tolerance)
                        result.Add(Line.CreateBound(origin + direction * interval.Item1, origin + direction * interval.Item2));
                }
            }
            return result;
        }

        private static XYZ PointOnBothPlanes(PlanarFace a, PlanarFace b, XYZ direction)
        {
            // The point nearest the model origin that lies on both planes.
            double h1 = a.FaceNormal.DotProduct(a.Origin), h2 = b.FaceNormal.DotProduct(b.Origin);
            XYZ n1 = a.FaceNormal, n2 = b.FaceNormal;
            // The result satisfies n1·p = h1 and n2·p = h2 and has no part along direction.
            // Example: normals (0,0,1) and (1,0,0) with offsets 2 and 5 give direction (0,1,0) and
            // point (5,0,2).
            return (n2.CrossProduct(direction) * h1 + direction.CrossProduct(n1) * h2) / direction.DotProduct(n1.CrossProduct(n2));
        }

        /// <summary>
        /// The parameter ranges of the line that lie inside the face's outer loop.
        /// </summary>
        private static List<Tuple<double, double>> InsideIntervals(PlanarFace face, XYZ origin, XYZ direction)
        {
            var polygon = FaceUtils.GetOuterLoopPoints(face);
            var parameters = new List<double>();
            for (int i = 0; i < polygon.Count; i++)
            {
                XYZ a = polygon[i], b = polygon[(i + 1) % polygon.Count];
                XYZ edge = b - a;
                XYZ cross = direction.CrossProduct(edge);
                double denominator = cross.DotProduct(cross);
                if (denominator < Tolerance * Tolerance)
                    continue;
                // This solves origin + t·direction = a + s·edge, with t the distance along the
                // line and s the fraction along the edge. An edge parallel to the line makes the
                // denominator near zero and is skipped.
                double t = (a - origin).CrossProduct(edge).DotProduct(cross) / denominator;
                double s = (a - origin).CrossProduct(direction).DotProduct(cross) / denominator;
                // A line through a corner meets both neighbouring edges at the same t, so repeats
                // within the tolerance are dropped.
                if (s >= -Tolerance && s <= 1 + Tolerance && !parameters.Any(x => Math.Abs(x - t) < Tolerance))
                    parameters.Add(t);
            }
            parameters.Sort();
            var intervals = new List<Tuple<double, double>>();
            for (int i = 0; i + 1 < parameters.Count; i++)
            {
                // Between neighbouring crossings the line is wholly inside or outside, so the
                // midpoint decides the gap. Example: crossings at t = 0 and 2 of a square give
                // midpoint 1, inside, so (0, 2) is kept.
                double middle = (parameters[i] + parameters[i + 1]) / 2;
                if (FaceUtils.IsInsidePlanarFace(face, origin + direction * middle))
                    intervals.Add(Tuple.Create(parameters[i], parameters[i + 1]));
            }
            return intervals;
        }

        private static List<Tuple<double, double>> Intersect(List<Tuple<double, double>> first, List<Tuple<double, double>> second)
        {
            var result = new List<Tuple<double, double>>();
            foreach (var a in first)
            {
                foreach (var b in second)
                {
                    // Each pair overlaps from the later start to the earlier end; an empty list on
                    // either side gives no result.
                    double low = Math.Max(a.Item1, b.Item1), high = Math.Min(a.Item2, b.Item2);
                    if (high > low)
                        result.Add(Tuple.Create(low, high));
                }
            }
            return result;
        }
    }
}
