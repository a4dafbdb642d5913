using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace EvmeVik.Geometry
{
    /// <summary>
    /// Intersects curves with planes, curves and faces, and lines with elements.
    /// </summary>
    public static class IntersectionUtils
    {
        private const double Tolerance = 1e-6;

        /// <summary>
        /// Where the curve crosses the plane; null when it does not (a bound line only within its
        /// ends unless asUnbound). Lines are crossed exactly; other curves by their first crossing
        /// along the tessellation.
        /// </summary>
        public static XYZ CurvePlaneIntersection(this Curve curve, Plane plane)
        {
            return CurvePlaneIntersection(curve, plane, false);
        }

        public static XYZ CurvePlaneIntersection(Curve curve, Plane plane, bool asUnbound)
        {
            if (curve == null || plane == null)
                return null;
            XYZ normal = plane.Normal.Normalize();
            if (curve is Line line)
            {
                XYZ start = line.GetEndPoint(0);
                XYZ direction = line.Direction;
                double denominator = normal.DotProduct(direction);
                if (Math.Abs(denominator) < Tolerance)
                    return null;
                double t = normal.DotProduct(plane.Origin - start) / denominator;
                if (line.IsBound && !asUnbound && (t < -Tolerance || t > line.Length + Tolerance))
                    return null;
                return start + direction * t;
            }
            if (curve is Arc arc)
            {
                List<XYZ> points = arc.Tessellate().ToList();
                for (int i = 1; i < points.Count; i++)
                {
                    XYZ crossing = CurvePlaneIntersection(Line.CreateBound(points[i - 1], points[i]), plane, false);
                    if (crossing != null)
                        return crossing;
                }
            }
            return null;
        }

        /// <summary>
        /// The points where the two curves meet (lines as given, bound or not). With a
        /// nearPoint, the crossing nearest it when there are two; else the first. Null when they
        /// do not meet.
        /// </summary>
        public static XYZ GetCurvesIntersectionPoint(this Curve curve1, Curve curve2, XYZ nearPoint = null)
        {
            var points = GetCurvesIntersectionPoints(curve1, curve2);
            if (points.Count == 0)
                return null;
            return nearPoint == null ? points[0] : points.OrderBy(p => p.DistanceTo(nearPoint)).First();
        }

        /// <summary>
        /// Where the two lines meet; null for parallel or skew lines.
        /// </summary>
        public static XYZ GetLinesIntersectionPoint(Line line1, Line line2)
        {
            return GetCurvesIntersectionPoint(line1, line2);
        }

        /// <summary>
        /// The points where the curve crosses the face (planar or cylindrical), or null when it
        /// misses.
        /// </summary>
        public static List<XYZ> FindIntersectionMethod(Curve curve, Face face)
        {
            if (curve == null || face == null)
                return null;
            var result = new List<XYZ>();
            if (face is PlanarFace planar)
            {
                XYZ crossing = CurvePlaneIntersection(curve, Plane.CreateByNormalAndOrigin(planar.FaceNormal, planar.Origin), false);
                if (crossing != null && FaceUtils.IsInsidePlanarFace(planar, crossing))
                    result.Add(crossing);
            }
            else if (face is CylindricalFace cylinder && curve is Line line)
            {
                result.AddRange(LineCylinderIntersections(line, cylinder.Origin, cylinder.Axis, cylinder.get_Radius(0).GetLength()));
            }
            return result.Count == 0 ? null : result;
        }

        /// <summary>
        /// The points where the line crosses the element's faces; the faces crossed are handed
        /// back in intersectingFaces, in the order of the points along the line.
        /// </summary>
        public static List<XYZ> FindIntersectionsMethod(Line line, Element element, ref List<Face> intersectingFaces, UIApplication uiApp)
        {
            var hits = new List<Tuple<double, XYZ, Face>>();
            foreach (Solid solid in SolidUtilities.GetSolids(element))
            {
                foreach (Face face in solid.Faces)
                {
                    var points = FindIntersectionMethod(line, face);
                    if (points == null)
                        continue;
                    foreach (XYZ point in points)
                    {
                        if (!hits.Any(h => h.Item2.IsAlmostEqualTo(point, Tolerance)))
                            hits.Add(Tuple.Create((point - line.GetEndPoint(0)).DotProduct(line.Direction), point, face));
                    }
                }
            }
            hits = hits.OrderBy(h => h.Item1).ToList();
            intersectingFaces = hits.Select(h => h.Item3).ToList();
            return hits.Select(h => h.Item2).ToList();
        }

        internal static List<XYZ> GetCurvesIntersectionPoints(Curve curve1, Curve curve2)
        {
            var result = new List<XYZ>();
            if (curve1 == null || curve2 == null)
                return result;
            if (curve1 is Line l1 && curve2 is Line l2)
            {
                XYZ p = LineLineIntersection(l1, l2);
                if (p != null)
                    result.Add(p);
                return result;
            }
            Line line = curve1 as Line ?? curve2 as Line;
            Arc arc = curve1 as Arc ?? curve2 as Arc;
            if (line != null && arc != null)
            {
                XYZ normal = arc.Normal.Normalize();
                foreach (XYZ p in LineCylinderIntersections(line, arc.Center, normal, arc.Radius))
                {
                    if (Math.Abs(normal.DotProduct(p - arc.Center)) < Tolerance &&
                        (!arc.IsBound || arc.Project(p).Distance < Tolerance))
                        result.Add(p);
                }
            }
            return result;
        }

        private static XYZ LineLineIntersection(Line l1, Line l2)
        {
            XYZ p1 = l1.GetEndPoint(0), d1 = l1.Direction;
            XYZ p2 = l2.GetEndPoint(0), d2 = l2.Direction;
            XYZ cross = d1.CrossProduct(d2);
            double denominator = cross.DotProduct(cross);
            if (denominator < Tolerance * Tolerance)
                return null;
            XYZ offset = p2 - p1;
            double t1 = offset.CrossProduct(d2).DotProduct(cross) / denominator;
            double t2 = offset.CrossProduct(d1).DotProduct(cross) / denominator;
            XYZ a = p1 + d1 * t1, b = p2 + d2 * t2;
            if (a.DistanceTo(b) > Tolerance * 100)
                return null;
            if ((l1.IsBound && (t1 < -Tolerance || t1 > l1.Length + Tolerance)) ||
                (l2.IsBound && (t2 < -Tolerance || t2 > l2.Length + Tolerance)))
                return null;
            return a;
        }

        /// <summary>
        /// Where the line meets the cylinder of the given axis and radius (within a bound line's
        /// ends).
        /// </summary>
        private static List<XYZ> LineCylinderIntersections(Line line, XYZ origin, XYZ axis, double radius)
        {
            var result = new List<XYZ>();
            XYZ n = axis.Normalize();
            XYZ start = line.GetEndPoint(0), direction = line.Direction;
            XYZ w = start - origin;
            XYZ dPerp = direction - n * direction.DotProduct(n);
            XYZ wPerp = w - n * w.DotProduct(n);
            double a = dPerp.DotProduct(dPerp), b = 2 * dPerp.DotProduct(wPerp), c = wPerp.DotProduct(wPerp) - radius * radius;
            if (a < Tolerance * Tolerance)
                return result;
            double discriminant = b * b - 4 * a * c;
            if (discriminant < -Tolerance)
                return result;
            double root = Math.Sqrt(Math.Max(0, discriminant));
            foreach (double t in new[] { (-b - root) / (2 * a), (-b + root) / (2 * a) })
            {
                if (line.IsBound && (t < -Tolerance || t > line.Length + Tolerance))
                    continue;
                XYZ p = start + direction * t;
                if (!result.Any(x => x.IsAlmostEqualTo(p, Tolerance)))
                    result.Add(p);
            }
            return result;
        }
    }
}
