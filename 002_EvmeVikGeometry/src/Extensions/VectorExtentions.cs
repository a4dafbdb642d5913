using System;
using Autodesk.Revit.DB;

namespace EvmeVik.Geometry.Extensions
{
    /// <summary>
    /// Compares direction vectors.
    /// </summary>
    public static class VectorExtentions
    {
        private const double Tolerance = 1e-6;

        /// <summary>
        /// True when the unit vectors are equal within 1e-6.
        /// </summary>
        public static bool AreEqual(this XYZ vector1, XYZ vector2)
        {
            return vector1.Normalize().IsAlmostEqualTo(vector2.Normalize(), Tolerance);
        }

        /// <summary>
        /// True when the vectors point the same or opposite ways.
        /// </summary>
        public static bool AreEqualInAnyDirection(this XYZ vector1, XYZ vector2)
        {
            return AreEqual(vector1, vector2) || AreEqual(vector1, vector2.Negate());
        }

        /// <summary>
        /// The same within the given tolerance.
        /// </summary>
        public static bool AreEqualInAnyDirection(this XYZ vector1, XYZ vector2, double tolerance)
        {
            XYZ v1 = vector1.Normalize(), v2 = vector2.Normalize();
            return v1.IsAlmostEqualTo(v2, tolerance) || v1.IsAlmostEqualTo(v2.Negate(), tolerance);
        }

        /// <summary>
        /// True when the vector runs along the plane's normal, either way.
        /// </summary>
        public static bool AreEqualInAnyDirection(this XYZ vector, Plane plane)
        {
            return AreEqualInAnyDirection(vector, plane.Normal);
        }

        /// <summary>
        /// The angle between the lines along the vectors, from 0 to pi/2.
        /// </summary>
        public static double GetSmallestAngle(this XYZ vector1, XYZ vector2)
        {
            double angle = vector1.AngleTo(vector2);
            return Math.Min(angle, Math.PI - angle);
        }

        /// <summary>
        /// True when the vectors point the same or opposite ways (within 1e-6).
        /// </summary>
        public static bool IsParallel(this XYZ vector1, XYZ vector2)
        {
            return VectorUtils.IsParallel(vector1, vector2, Tolerance);
        }
    }
}
