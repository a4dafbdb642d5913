/*
 * Orders points by their positions along an unbound line through an origin. Each point is
 * projected onto the line first, and the projections are then compared with PointOrderComparer.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;
using EvmeVik.Geometry.Comparers;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Comparers.Compasrison
{
    public class PointOrderComparerOnLine : IComparer<XYZ>
    {
        private IComparer<XYZ> _pointOrderComparer;
        private Line _line;

        public PointOrderComparerOnLine(XYZ origin, XYZ direction)
        {
            _pointOrderComparer = new PointOrderComparer(direction);
            _line = Line.CreateUnbound(origin, direction);
        }

        public int Compare(XYZ point1, XYZ point2)
        {
            // Projecting drops offsets across the line. With origin (0,0,0) and direction (1,0,0),
            // the points (2,5,0) and (3,-1,0) become (2,0,0) and (3,0,0) and compare as -1.
            var point1Projected = _line.GetPointProjected(point1);
            var point2Projected = _line.GetPointProjected(point2);

            return _pointOrderComparer.Compare(point1Projected,
                                               point2Projected);
        }
    }
}
