using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Geometry
{
    /// <summary>
    /// Reads face normals and planes, projects points onto faces and compares faces.
    /// </summary>
    public static class FaceUtils
    {
        private const double Tolerance = 1e-6;

        /// <summary>
        /// The normal of a planar face; null for a curved face, which has no single normal.
        /// </summary>
        public static XYZ GetNormal(this Face face)
        {
            return (face as PlanarFace)?.FaceNormal;
        }

        /// <summary>
        /// The planar face's own origin, not moved by any instance transform.
        /// </summary>
        public static XYZ GetNotTransformedOrigin(Face face)
        {
            return (face as PlanarFace)?.Origin;
        }

        /// <summary>
        /// The plane of a planar face; null for a curved face.
        /// </summary>
        public static Plane GetPlane(this Face face)
        {
            return face is PlanarFace planar ? Plane.CreateByOriginAndBasis(planar.Origin, planar.XVector, planar.YVector) : null;
        }

        /// <summary>
        /// True when the face lies on the surface of the first face: the same plane for planar
        /// faces, the same axis and radius for cylindrical ones.
        /// </summary>
        public static bool IsOnFace(Face surface, Face face)
        {
            if (surface == null || face == null)
                return false;
            if (ReferenceEquals(surface, face))
                return true;
            if (surface is PlanarFace p1 && face is PlanarFace p2)
            {
                return VectorUtils.IsCollinearVectors(p1.FaceNormal, p2.FaceNormal, Tolerance) &&
                       Math.Abs(p1.FaceNormal.DotProduct(p2.Origin - p1.Origin)) < Tolerance;
            }
            if (surface is CylindricalFace c1 && face is CylindricalFace c2)
            {
                XYZ offset = c2.Origin - c1.Origin;
                bool sameAxis = VectorUtils.IsCollinearVectors(c1.Axis, c2.Axis, Tolerance) &&
                                (offset.GetLength() < Tolerance || VectorUtils.IsCollinearVectors(offset, c1.Axis, Tolerance));
                return sameAxis && Math.Abs(c1.get_Radius(0).GetLength() - c2.get_Radius(0).GetLength()) < Tolerance;
            }
            return false;
        }

        /// <summary>
        /// The point of the face nearest the given point; null when the point does not project
        /// inside a planar face's boundary.
        /// </summary>
        public static XYZ GetPointProjected(this Face face, XYZ point)
        {
            if (face is PlanarFace planar)
            {
                XYZ onPlane = point - planar.FaceNormal * planar.FaceNormal.DotProduct(point - planar.Origin);
                return IsInsidePlanarFace(planar, onPlane) ? onPlane : null;
            }
            if (face is CylindricalFace cylinder)
            {
                XYZ offset = point - cylinder.Origin;
                XYZ along = cylinder.Axis * offset.DotProduct(cylinder.Axis);
                XYZ radial = offset - along;
                if (radial.GetLength() < Tolerance)
                    return null;
                return cylinder.Origin + along + radial.Normalize() * cylinder.get_Radius(0).GetLength();
            }
            return null;
        }

        /// <summary>
        /// Of the element's planar faces turned towards the direction (exactly, when exact; else
        /// the closest to it, facing it at all), the largest.
        /// </summary>
        public static PlanarFace GetBiggestFaceByDirection(this Element element, XYZ direction, bool exact)
        {
            XYZ d = direction.Normalize();
            return SolidUtilities.GetSolids(element)
                .SelectMany(s => s.Faces.OfType<PlanarFace>())
                .Where(f => exact ? f.FaceNormal.IsAlmostEqualTo(d, Tolerance) : f.FaceNormal.DotProduct(d) > Tolerance)
                .OrderByDescending(f => System.Math.Round(f.FaceNormal.DotProduct(d), 6))
                .ThenByDescending(f => f.Area)
                .FirstOrDefault();
        }

        /// <summary>
        /// True when a point of the face's plane lies within its outer edge loop.
        /// </summary>
        internal static bool IsInsidePlanarFace(PlanarFace face, XYZ point)
        {
            var polygon = GetOuterLoopPoints(face);
            if (polygon.Count < 3)
                return true;
            double u = (point - face.Origin).DotProduct(face.XVector), v = (point - face.Origin).DotProduct(face.YVector);
            var uv = polygon.Select(p => (U: (p - face.Origin).DotProduct(face.XVector), V: (p - face.Origin).DotProduct(face.YVector))).ToList();
            bool inside = false;
            for (int i = 0, j = uv.Count - 1; i < uv.Count; j = i++)
            {
                var a = uv[i];
                var b = uv[j];
                // A point on an edge counts as inside.
                double cross = (b.U - a.U) * (v - a.V) - (b.V - a.V) * (u - a.U);
                double dot = (u - a.U) * (u - b.U) + (v - a.V) * (v - b.V);
                if (Math.Abs(cross) < Tolerance && dot <= Tolerance)
                    return true;
                if ((a.V > v) != (b.V > v) && u < (b.U - a.U) * (v - a.V) / (b.V - a.V) + a.U)
                    inside = !inside;
            }
            return inside;
        }

        /// <summary>
        /// The corner points of the face's first edge loop, in order.
        /// </summary>
        internal static List<XYZ> GetOuterLoopPoints(Face face)
        {
            var points = new List<XYZ>();
            foreach (EdgeArray loop in face.EdgeLoops)
            {
                foreach (Edge edge in loop)
                {
                    foreach (XYZ p in edge.Tessellate())
                    {
                        if (points.Count == 0 || !points[points.Count - 1].IsAlmostEqualTo(p, Tolerance))
                            points.Add(p);
                    }
                }
                break;
            }
            if (points.Count > 1 && points[0].IsAlmostEqualTo(points[points.Count - 1], Tolerance))
                points.RemoveAt(points.Count - 1);
            return points;
        }
    }
}
