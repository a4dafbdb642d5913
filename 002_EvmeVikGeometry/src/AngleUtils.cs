using System;
using Autodesk.Revit.DB;

namespace EvmeVik.Geometry
{
    /// <summary>
    /// Angles between vectors, in radians.
    /// </summary>
    public static class AngleUtils
    {
        /// <summary>
        /// The angle from the first vector to the second counterclockwise about the normal, from
        /// 0 to 2 pi.
        /// </summary>
        public static double GetAngleOnPlane(this XYZ from, XYZ to, XYZ normal)
        {
            return from.AngleOnPlaneTo(to, normal);
        }

        /// <summary>
        /// The angle between the lines along the two vectors: from 0 to pi/2, the same for either
        /// sense of each vector.
        /// </summary>
        public static double GetMinAngle(this XYZ vector1, XYZ vector2)
        {
            double angle = vector1.AngleTo(vector2);
            return Math.Min(angle, Math.PI - angle);
        }

        /// <summary>
        /// The angle from the first vector to the second, from 0 to pi.
        /// </summary>
        public static double GetRealAngle(XYZ vector1, XYZ vector2)
        {
            return vector1.AngleTo(vector2);
        }
    }
}
