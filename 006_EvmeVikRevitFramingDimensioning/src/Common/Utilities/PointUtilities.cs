/*
 * Finds the two extreme points of a set under the order PointOrderComparer gives for a direction.
 * The lowest-ranked point is returned as Item1 and the highest as Item2. One overload ranks points
 * by their projection onto plane2 and then plane1, and returns each extreme with both its original
 * and projected position; the other ranks the points as they are. Both seed the pair from the
 * first two points and then make a single pass over the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Comparers.Compasrison;
using EvmeVik.Geometry.Extensions;
using EvmeVik.Revit.FramingDimensioning.Common.Model.DTOs;

namespace EvmeVik.Revit.FramingDimensioning.Common.Utilities
{
    public static class PointUtilities
    {
        public static Tuple<ProjectionPointPair, ProjectionPointPair> GetFarestPoints(Plane plane1, Plane plane2, XYZ orderDirection, IEnumerable<XYZ> points)
        {
            var pointComparer = new PointOrderComparer(orderDirection);
            // At least two points are needed, because First throws on an empty sequence. The
            // sequence is enumerated three times, so a deferred query runs three times.
            XYZ point1 = points.First();
            XYZ projectedPoint1 = plane1.Project(plane2.Project(point1));
            XYZ point2 = points.Skip(1).First();
            XYZ projectedPoint2 = plane1.Project(plane2.Project(point2));
            // Seed: point1 takes the higher-ranked of the first two points and point2 the lower; a
            // null projection leaves them unswapped.
            if (projectedPoint1 != null && projectedPoint2 != null && pointComparer.Compare(projectedPoint2, projectedPoint1) == 1)
            {
                XYZ swapPoint = point1;
                point1 = point2;
                point2 = swapPoint;
                XYZ swapProjected = projectedPoint1;
                projectedPoint1 = projectedPoint2;
                projectedPoint2 = swapProjected;
            }
            foreach (var point in points.Skip(2))
            {
                XYZ projectedPoint = plane1.Project(plane2.Project(point));
                // A null extreme is replaced by the next point. A point that becomes the new top
                // is not also tested against the bottom, and ties (Compare 0) replace nothing.
                if (projectedPoint1 == null || pointComparer.Compare(projectedPoint, projectedPoint1) == 1)
                {
                    point1 = point;
                    projectedPoint1 = projectedPoint;
                    continue;
                }
                if (projectedPoint2 == null || pointComparer.Compare(projectedPoint, projectedPoint2) == -1)
                {
                    point2 = point;
                    projectedPoint2 = projectedPoint;
                }
            }
            return new Tuple<ProjectionPointPair, ProjectionPointPair>(
                new ProjectionPointPair()
                {
                    Original = point2,
                    Projected = projectedPoint2
                },
                new ProjectionPointPair()
                {
                    Original = point1,
                    Projected = projectedPoint1
                });
        }
        /// <summary>
        /// Example with ranks a&lt;b&lt;c and input b, c, a: the seed swaps to point1=c and
        /// point2=b, then a ranks below b and becomes point2, giving (a, c).
        /// </summary>
        public static Tuple<XYZ, XYZ> GetFarestPoints(IEnumerable<XYZ> points, XYZ orderDirection)
        {
            var pointComparer = new PointOrderComparer(orderDirection);
            XYZ point1 = points.First();
            XYZ point2 = points.Skip(1).First();
            if (pointComparer.Compare(point2, point1) == 1)
            {
                XYZ swapPoint = point1;
                point1 = point2;
                point2 = swapPoint;
            }
            foreach (var point in points.Skip(2))
            {
                if (pointComparer.Compare(point, point1) == 1)
                {
                    point1 = point;
                    continue;
                }
                if (pointComparer.Compare(point, point2) == -1)
                {
                    point2 = point;
                }
            }
            return new Tuple<XYZ, XYZ>(point2, point1);
        }
    }
}
