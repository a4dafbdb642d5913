/*
 * Orders points along a direction using the normalized difference x minus y. When that difference
 * is parallel to Direction, the result is 1 if x lies further along it and -1 otherwise; other
 * differences are decided by IsVectorPointingToSide.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;
using EvmeVik.Geometry.Comparers;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Comparers.Compasrison
{
    public class PointOrderComparer : IComparer<XYZ>
    {
        private IEqualityComparer<XYZ> _pointEqualityComparer;

        public PointOrderComparer(XYZ direction)
        {
            // Stored as given; the exact-direction branches only match when the caller passes a
            // unit vector, since the difference is normalized before comparing.
            Direction = direction;
            _pointEqualityComparer = new PointEqualityComparer();
        }

        public XYZ Direction { get; private set; }

        public int Compare(XYZ x, XYZ y)
        {
            // Example with Direction (1,0,0): x (5,0,0) and y (2,0,0) give difference (3,0,0),
            // normalized to (1,0,0), which matches Direction and returns 1; swapping them returns
            // -1.
            XYZ differenceDirection = (x - y).Normalize();

            if (_pointEqualityComparer.Equals(differenceDirection, Direction))
            {
                return 1;
            }
            else if (_pointEqualityComparer.Equals(differenceDirection, XYZ.Zero))
            {
                return 0;
            }
            else if (_pointEqualityComparer.Equals(differenceDirection, -Direction))
            {
                return -1;
            }
            else if(differenceDirection.IsVectorPointingToSide(Direction))
            {
                return 1;
            }                                                          
            else
            {
                return -1;
            }
        }
    }
}
