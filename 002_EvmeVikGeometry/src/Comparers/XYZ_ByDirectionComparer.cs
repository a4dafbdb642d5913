using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.Geometry.Comparers
{
    /// <summary>
    /// Orders points by how far they lie along a direction.
    /// </summary>
    public class XYZ_ByDirectionComparer : IComparer<XYZ>
    {
        private const double Tolerance = 1e-6;

        private readonly XYZ _direction;

        public XYZ_ByDirectionComparer(XYZ direction)
        {
            _direction = direction.Normalize();
        }

        public int Compare(XYZ x, XYZ y)
        {
            double difference = (x - y).DotProduct(_direction);
            if (System.Math.Abs(difference) <= Tolerance)
                return 0;
            return difference > 0 ? 1 : -1;
        }

        /// <summary>
        /// True when the first point lies further along the direction than the second.
        /// </summary>
        public bool IsGreater(XYZ x, XYZ y)
        {
            return Compare(x, y) > 0;
        }
    }
}
