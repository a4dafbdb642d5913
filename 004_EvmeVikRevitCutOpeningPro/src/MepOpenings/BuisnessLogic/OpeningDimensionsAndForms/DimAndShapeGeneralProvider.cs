/*
 * Computes shape, depth and width/height for a planned opening. Depth comes from a chained
 * thickness provider. Exported openings reuse their stored dimensions. Defined-size openings
 * double the element's half sizes. Otherwise, the corners of the element's section are swept along
 * the direction in which it crosses the host and cut by both host faces. The spread of these
 * points along the host's width and height directions gives the opening size, so an oblique
 * crossing yields a larger opening than the section itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Geometry;
using EvmeVik.Geometry.Extensions;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndShape.DeltaWHCalculation;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndShape.DepthCalculation;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.RemarkCalculation;
using Autodesk.Revit.DB;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndForms
{
    public class DimAndShapeGeneralProvider : IValueProvider<OpeningCreationData, DimensionsAndShape>
    {
        IValueProvider<OpeningCreationData, double> _depthCalculator;

        IValueProvider<OpeningCreationData, DeltaWH> _deltaWhProvider;

        CoBimCoreManager _docH;

        public DimAndShapeGeneralProvider(CoBimCoreManager docH)
        {
            _docH = docH;
            _depthCalculator = new ThicknessChainedProviderFactory().Construct();
            _deltaWhProvider = new DeltaHWProvider();
        }

        public DimensionsAndShape Provide(OpeningCreationData item)
        {
            var dimAndShape = new DimensionsAndShape();

            dimAndShape.Shape = item.Pair.CurrentElementForm;
            dimAndShape.Depth = _depthCalculator.Provide(item);
            // Flags a partial-depth cut using the factory's rule for a simple wall crossed by a
            // beam that does not pass fully through it.
            dimAndShape.PartialDepthCutout = ThicknessChainedProviderFactory.IsSimpleWallAndCuttingElementIsBeamAndNotFullIntersection(item);

            if (item.Pair.OpeningStatus == OpeningType.Exported)
            {
                // Openings already exported keep the dimensions stored on the pair instead of
                // being recomputed.
                dimAndShape.H = item.Pair.InsertedDimentions.HeightOrOuterDiameter;
                dimAndShape.W = item.Pair.InsertedDimentions.WidthOrInnerDiameter;
            }
            else
            {
                double w = 0, h = 0;
                // GetWH yields values that are doubled below, so they act as half-sizes; for
                // example w = 0.25 gives a width of 0.5.
                DimensionsAndShape.GetWH(item.Pair, out w, out h);


                if (item.Pair.OpeningDimensionsType == OpeningSizeType.DefinedSize)
                {
                    dimAndShape.H = h * 2;
                    dimAndShape.W = w * 2;
                }
                else
                {
                    // For structural column hosts, the symbol geometry transform maps the
                    // element's width and height vectors; for other hosts, the identity transform
                    // leaves them unchanged.
                    var tr = (item.InsertionData.HostDatum as StructuralColumnDatumInfo)?.SymbolGeometryTransform ?? Transform.Identity;

                    h *= 2;
                    w *= 2;
                    var XPoint = item.InsertionData.IntersectionPoint;
                    // Direction from the entry point to the exit point of the intersection. The
                    // four corner lines run along it, tracing the element's section through the
                    // host.
                    var vecXIntersectOpposite = VectorUtils.GetVector(XPoint, item.InsertionData.IntersectionOppositePoint);

                    // After doubling, h / 2 is the original half-height, so these points lie
                    // exactly half the height above and below the intersection point.
                    var pointOnTopLine = item.InsertionData.IntersectionPoint + tr.OfVector(item.Pair.WHV.HeigthVector) * h / 2;
                    var pointOnLowLine = item.InsertionData.IntersectionPoint + tr.OfVector(item.Pair.WHV.HeigthVector.Negate()) * h / 2;

                    var pointLeftTop = pointOnTopLine + tr.OfVector(item.Pair.WHV.WidthVector.Negate()) * w / 2;
                    var pointRightTop = pointOnTopLine + tr.OfVector(item.Pair.WHV.WidthVector) * w / 2;
                    var pointLeftLow = pointOnLowLine + tr.OfVector(item.Pair.WHV.WidthVector.Negate()) * w / 2;
                    var pointRightLow = pointOnLowLine + tr.OfVector(item.Pair.WHV.WidthVector) * w / 2;

                    var lineLeftTop = LineUtils.NewLineUnbound(pointLeftTop, vecXIntersectOpposite);
                    var lineRightTop = LineUtils.NewLineUnbound(pointRightTop, vecXIntersectOpposite);
                    var lineLeftLow = LineUtils.NewLineUnbound(pointLeftLow, vecXIntersectOpposite);
                    var lineRightLow = LineUtils.NewLineUnbound(pointRightLow, vecXIntersectOpposite);

                    // Plane at the insertion point facing the insertion normal. Plane2 is the
                    // matching plane through the opposite intersection point with the normal
                    // reversed.
                    var plane = PlaneUtils.NewPlane(item.InsertionData.InsertionPointNormal, item.InsertionData.InsertionPoint);

                    //look for points on Bottom plane of intersection of 4 lines
                    var plInsLeftTop = plane.Intersect(lineLeftTop);
                    var plInsRightTop = plane.Intersect(lineRightTop);
                    var plInsLeftLow = plane.Intersect(lineLeftLow);
                    var plInsRightLow = plane.Intersect(lineRightLow);

                    var plane2 = PlaneUtils.NewPlane(
                                                        item.InsertionData.InsertionPointNormal.Negate(),
                                                        item.InsertionData.IntersectionOppositePoint);

                    //look for points on Top plane of intersection of 4 lines
                    var plOppInsLeftTop = plane2.Intersect(lineLeftTop);
                    var plOppInsRightTop = plane2.Intersect(lineRightTop);
                    var plOppInsLeftLow = plane2.Intersect(lineLeftLow);
                    var plOppInsRightLow = plane2.Intersect(lineRightLow);

                    double hostWallThickness = 0;

                    // Host thickness is read first from the host datum's extra data, then from the
                    // insertion data. If neither has it, the value stays 0 and plane3 coincides
                    // with the insertion plane.
                    if (item.InsertionData?.HostDatum?.AdditionalData?.ContainsKey("HostThickness") == true)
                    {
                        hostWallThickness = (double)item.InsertionData.HostDatum.AdditionalData["HostThickness"];
                    }
                    else if (item.InsertionData?.AdditionalData?.ContainsKey("HostThickness") == true)
                    {
                        hostWallThickness = (double)item.InsertionData.AdditionalData["HostThickness"];

                    }


                    List<XYZ> allInsersectionPoints = new List<XYZ>()
                {
                    item.InsertionData.IntersectionPoint,
                    item.InsertionData.IntersectionOppositePoint,
                    plInsLeftTop,
                    plInsRightTop,
                    plInsLeftLow,
                    plInsRightLow,
                    plOppInsLeftTop,
                    plOppInsRightTop,
                    plOppInsLeftLow,
                    plOppInsRightLow
                };

                    // Plane shifted from the insertion point by the host thickness against the
                    // normal, standing for the host's far face.
                    var plane3 = PlaneUtils.NewPlane(item.InsertionData.InsertionPointNormal.Negate(), item.InsertionData.InsertionPoint +
                                                                                                      item.InsertionData.InsertionPointNormal.Negate() * hostWallThickness);


                    var cPlaneInsLeftTop = lineLeftTop.CurvePlaneIntersection(plane3);
                    var cPlaneInsRightTop = lineRightTop.CurvePlaneIntersection(plane3);
                    var cPlaneInsLeftLow = lineLeftLow.CurvePlaneIntersection(plane3);
                    var cPlaneInsRightLow = lineRightLow.CurvePlaneIntersection(plane3);

                    allInsersectionPoints.Add(cPlaneInsLeftTop);
                    allInsersectionPoints.Add(cPlaneInsRightTop);
                    allInsersectionPoints.Add(cPlaneInsLeftLow);
                    allInsersectionPoints.Add(cPlaneInsRightLow);

                    var lineWVonHost = LineUtils.NewLineUnbound(item.InsertionData.InsertionPoint, item.InsertionData.WVonHost);
                    var lineHVonHost = LineUtils.NewLineUnbound(item.InsertionData.InsertionPoint, item.InsertionData.HVonHost);

                    // All points are projected onto lines through the insertion point along the
                    // host's width and height vectors. After sorting, the distance from first to
                    // last point is the full extent in that direction.
                    var pointsOnWVonHost = ProjectionUtils.GetPointsProjectedPerpendicular(lineWVonHost, allInsersectionPoints);
                    pointsOnWVonHost = pointsOnWVonHost.SortPointsInDirection(item.InsertionData.WVonHost);
                    var pointsOnHVonHost = ProjectionUtils.GetPointsProjectedPerpendicular(lineHVonHost, allInsersectionPoints);
                    pointsOnHVonHost = pointsOnHVonHost.SortPointsInDirection(item.InsertionData.HVonHost);

                    var w2 = pointsOnWVonHost.First().DistanceTo(pointsOnWVonHost.Last());
                    var h2 = pointsOnHVonHost.First().DistanceTo(pointsOnHVonHost.Last());

                    // Round openings use the larger of the two extents for both, so the circle
                    // covers the whole projected rectangle.
                    if (item.Pair.CurrentElementForm == OpeningShape.Round)
                    {
                        h2 = Math.Max(h2, w2);
                        w2 = h2;
                    }

                    dimAndShape.H = h2;
                    dimAndShape.W = w2;
                }
            }

            return dimAndShape;
        }
    }
}
