/*
 * Computes the joined opening rectangle on a flat insertion plane. Only the insertion-side points
 * of each opening boundary are projected onto the plane. Extreme projections along the width and
 * height vectors define four bounding planes, and their intersection with the insertion plane
 * gives the corners. Width and height are then recalculated from the half extents and the greatest
 * pair depth, and the rectangle centre is written back to the insertion data. An exception, a null
 * projection or no corner points gives null.
 */
using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Geometry;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndForms;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.GeometryAnalyzer.Models.Matrices;
using EvmeVik.GeometryAnalyzer.ValueObjects;
using EvmeVik.Utilities;
using System;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.ConnectedBoundaryProviders
{
    public class PlanarJoinedBoundaryProvider : IJoinedBoundaryPointsProviderFactory
    {
        private CoBimCoreManager _docH;

        public PlanarJoinedBoundaryProvider(CoBimCoreManager docH)
        {
            _docH = docH;
        }

        public BoundaryPoints Provide(JoinOpeningInsertionData insertionData)
        {
            try
            {
                var width = insertionData.WHVectors.WidthVector
                    .GetVectorOnPlane(insertionData.InsertionPlane);
                var heigth = insertionData.WHVectors.HeigthVector
                    .GetVectorOnPlane(insertionData.InsertionPlane);
                // maxDepth is the largest EntireDepth among the pairs, and it feeds the width and
                // height recalculation below.
                var maxDepth = insertionData.Pairs
                    .Max(x => x.EntireDepth);
                var offsetPlane = PlaneUtils.NewPlane(insertionData.InsertionPlane.Normal.Negate(),
                    insertionData.InsertionPlane.Origin
                    + insertionData.InsertionPlane.Normal.Negate() * maxDepth);
                // Both offsets stay 0, so the recalculation receives only the half extents and the
                // depth.
                double offsetCenter = 0;
                double offsetHeigth = 0;
                // Unlike the arc-wall provider, points are not deduplicated, and only
                // InsertionSide points are used.
                var points = ProjectionUtils.PointsProjectionOnPlane(insertionData.InsertionPlane,
                    insertionData.OpeningsBoundaryPoints
                    .SelectMany(x => x.InsertionSide.AllPoints)
                    .ToList());
                if (points != null)
                {
                    // Sorting along the width vector puts the leftmost projection first and the
                    // rightmost last. The bounding planes use the sort vectors as their normals.
                    points = points.SortPointsInDirection(insertionData.WHVectors.WidthVector);
                    var leftP = PlaneUtils.NewPlane(insertionData.WHVectors.WidthVector,
                        points.First());
                    var rightP = PlaneUtils.NewPlane(insertionData.WHVectors.WidthVector,
                        points.Last());
                    points = points.SortPointsInDirection(insertionData.WHVectors.HeigthVector);
                    var bottomP = PlaneUtils.NewPlane(insertionData.WHVectors.HeigthVector,
                        points.First());
                    var topP = PlaneUtils.NewPlane(insertionData.WHVectors.HeigthVector,
                        points.Last());

                    var boundingPlanes = new BoundingPlanes(leftP, rightP, topP, bottomP, null, null);
                    var cornerPoints = boundingPlanes.GetCornerPointsOfPlanesIntersectingPlane(
                        insertionData.InsertionPlane);
                    if (!cornerPoints.IsNullOrEmptyIList())
                    {
                        // Corners are ordered bottom-left, top-left, top-right, bottom-right, so 0
                        // to 1 is the height edge and 0 to 3 is the width edge.
                        var heigthOffset = cornerPoints[0].DistanceTo(cornerPoints[1]);
                        var wVOffset = cornerPoints[0].DistanceTo(cornerPoints[3]);
                        // Half extents are passed in. For example, a 1.0 by 0.6 rectangle sends
                        // 0.5 and 0.3, together with zero offsets and maxDepth. The out values
                        // become W and H, while the corner points keep the rectangle before
                        // recalculation.
                        DimensionsAndShape.GetWHRecalculated(
                            wVOffset / 2, heigthOffset / 2, offsetCenter, offsetHeigth,
                            maxDepth,
                            out double w, out double h);
                        // Unlike the arc-wall provider, Depth is not set here.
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
                        insertionData.Point = boundaryPoints.C;
                        return boundaryPoints;
                    }
                }
            }
            catch (Exception) { }
            return null;
        }
    }
}
