/*
 * Computes the joined opening rectangle for a host wall whose location curve is an arc. Every
 * boundary point of every opening is deduplicated and projected onto the insertion plane. The
 * extreme projections along the width and height vectors fix four bounding planes, and their
 * intersection with the insertion plane gives the corner points. Width, height, centre and depth
 * are then filled in, and the centre is written back to the insertion data. A thrown exception, a
 * null projection or an empty corner list gives null.
 */
using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Geometry;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndForms;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.GeometryAnalyzer.Models.Matrices;
using EvmeVik.GeometryAnalyzer.ValueObjects;
using EvmeVik.Utilities;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.ConnectedBoundaryProviders
{
    public class ArcWallJoinedBoundaryProvider : IJoinedBoundaryPointsProviderFactory
    {
        private CoBimCoreManager _docH;

        public ArcWallJoinedBoundaryProvider(CoBimCoreManager docH)
        {
            _docH = docH;
        }

        public BoundaryPoints Provide(JoinOpeningInsertionData insertionData)
        {
            try
            {
                // All points of each opening boundary are used, not only the insertion side, and
                // duplicates are removed before projecting.
                var points = ProjectionUtils.PointsProjectionOnPlane(insertionData.InsertionPlane,
                    insertionData.OpeningsBoundaryPoints
                    .SelectMany(x => x.AllPoints)
                    .ToList()
                    .GetDistinctPoints());
                if (points != null)
                {
                    // After sorting along the width vector, the first and last points are the
                    // leftmost and rightmost. Planes with the width vector as normal pass through
                    // them.
                    points = points.SortPointsInDirection(insertionData.WHVectors.WidthVector);
                    var leftP = PlaneUtils.NewPlane(insertionData.WHVectors.WidthVector,
                        points.First());
                    var rightP = PlaneUtils.NewPlane(insertionData.WHVectors.WidthVector,
                        points.Last());
                    // Re-sorting along the height vector gives the bottom and top extremes in the
                    // same way.
                    points = points.SortPointsInDirection(insertionData.WHVectors.HeigthVector);
                    var bottomP = PlaneUtils.NewPlane(insertionData.WHVectors.HeigthVector,
                        points.First());
                    var topP = PlaneUtils.NewPlane(insertionData.WHVectors.HeigthVector,
                        points.Last());

                    // Only the four side planes are set and the last two arguments are null, so
                    // the corners come from these four planes meeting the insertion plane.
                    var boundingPlanes = new BoundingPlanes(leftP, rightP, topP, bottomP, null, null);
                    var cornerPoints = boundingPlanes.GetCornerPointsOfPlanesIntersectingPlane(
                        insertionData.InsertionPlane);
                    if (!cornerPoints.IsNullOrEmptyIList())
                    {
                        // Corners are assigned bottom-left, top-left, top-right, bottom-right, so
                        // W is the bottom edge and H the left edge. For example, corners at (0,0),
                        // (0,2), (3,2), (3,0) give W = 3 and H = 2.
                        var w = cornerPoints[0].DistanceTo(cornerPoints[3]);
                        var h = cornerPoints[0].DistanceTo(cornerPoints[1]);
                        var boundaryPoints = new BoundaryPoints()
                        {
                            W = w,
                            H = h,
                            BLP = cornerPoints[0],
                            TLP = cornerPoints[1],
                            TRP = cornerPoints[2],
                            BRP = cornerPoints[3],
                            C = cornerPoints.GetMiddlePoint(),
                            LeftToRightV = insertionData.WHVectors.WidthVector,
                            BottomToTop = insertionData.WHVectors.HeigthVector,
                        };
                        boundaryPoints.Depth = CalculateDepth(insertionData);
                        // Callers that read insertionData.Point after this call get the rectangle
                        // centre.
                        insertionData.Point = boundaryPoints.C;
                        return boundaryPoints;
                    }
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Depth is the largest distance from any boundary point to its projection on the insertion
        /// plane. For example, points 0.1 and 0.35 off the plane give 0.35. The method returns 0
        /// when there are no points or when a step throws.
        /// </summary>
        private double CalculateDepth(JoinOpeningInsertionData insertionData)
        {
            try
            {
                double depth = 0;
                foreach (var pair in insertionData.OpeningsBoundaryPoints)
                {
                    foreach (var p in pair.AllPoints)
                    {
                        var d = p.DistanceTo(
                            ProjectionUtils.PointProjectionOnPlane(insertionData.InsertionPlane, p));
                        if (d > depth)
                        {
                            depth = d;
                        }
                    }
                }
                return depth;
            }
            catch { }
            return 0;
        }
    }
}
