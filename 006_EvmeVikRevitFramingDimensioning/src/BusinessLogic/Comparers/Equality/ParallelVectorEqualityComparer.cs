using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality
{
    /// <summary>
    /// Vectors are equal when they are parallel, whichever way they point.
    /// </summary>
    public class ParallelVectorEqualityComparer : IEqualityComparer<XYZ>
    {
        private const double Tolerance = 1e-6;

        public bool Equals(XYZ vector1, XYZ vector2) =>
            Math.Abs(Math.Abs(vector1.Normalize().DotProduct(vector2.Normalize())) - 1) < Tolerance;

        /// <summary>
        /// The direction turned to point the same way for both senses, rounded.
        /// </summary>
        public int GetHashCode(XYZ vector)
        {
            XYZ direction = vector.Normalize();
            double first = Math.Abs(direction.X) > Tolerance ? direction.X : Math.Abs(direction.Y) > Tolerance ? direction.Y : direction.Z;
            if (first < 0)
                direction = direction.Negate();
            return Math.Round(direction.X, 4).GetHashCode() ^ Math.Round(direction.Y, 4).GetHashCode() * 31 ^ Math.Round(direction.Z, 4).GetHashCode() * 17;
        }
    }
}
