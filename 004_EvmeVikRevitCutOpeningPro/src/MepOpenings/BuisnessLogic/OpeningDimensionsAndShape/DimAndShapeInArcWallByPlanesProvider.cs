/*
 * Computes the depth, width, height, shape and face offset of an opening cut through a curved,
 * cylindrical wall for one element pair, with all lengths in feet. Provide first takes a base
 * depth from a chained thickness provider. CalculateDepth then widens that depth by casting lines
 * through the corners of the element box along the opening direction and finding where they hit
 * the two cylindrical wall faces. Width and height come from stored sizes for exported openings;
 * otherwise they are measured by projecting every hit point onto the wall's width and height axes.
 * CalculateFaceOffset then measures how far the curved face lies from the flat insertion plane at
 * the opening corners. The insertion data dictionary must hold both faces under the keys read
 * here.
 */
using System.Collections.Generic;
using System.Linq;

using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Geometry;

using Autodesk.Revit.DB;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndForms;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndShape.DepthCalculation;
using EvmeVik.Utilities;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndShape.DeltaWHCalculation;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndShape
{
    /// <summary>
    /// Holds only its helper providers between calls, so one instance can serve many Provide calls.
    /// </summary>
    public class DimAndShapeInArcWallByPlanesProvider : IValueProvider<OpeningCreationData, DimensionsAndShape>
    {
        CoBimCoreManager _docH;
        /// <summary>
        /// Gives the base depth, which CalculateDepth uses as a lower bound.
        /// </summary>
        IValueProvider<OpeningCreationData, double> _depthCalculator;
        IValueProvider<OpeningCreationData, DeltaWH> _deltaWhProvider;
        public DimAndShapeInArcWallByPlanesProvider(CoBimCoreManager docH)
        {
            _docH = docH;

            // Built once per instance and reused for every item.
            _depthCalculator = new ThicknessChainedProviderFactory().Construct();
            _deltaWhProvider = new DeltaHWProvider();
        }
        //All Metric in feet
        public DimensionsAndShape Provide(OpeningCreationData item)
        {

            var resultDimAndShape = new DimensionsAndShape();
            // Depth is set before CalculateDepth runs because that method reads it back as the
            // minimum allowed depth.
            resultDimAndShape.Shape = item.Pair.CurrentElementForm;
            resultDimAndShape.Depth = _depthCalculator.Provide(item);

            // The values from GetWH are doubled; for example, 0.25 and 0.5 become finalW 0.5 and
            // finalH 1.0, so the corners below sit 0.25 and 0.5 ft from the centre.
            DimensionsAndShape.GetWH(item.Pair, out double finalW, out double finalH);
            finalH *= 2;
            finalW *= 2;

            // Replaces the base depth only when the measured spread across the wall is larger.
            var depth = CalculateDepth(finalH, finalW, resultDimAndShape, item);
            // 4 mm converted to feet (4 / 304.8 ≈ 0.0131). It goes into the stored depth only; the
            // local depth used for the far planes below stays without it.
            var offset = 4.0 / 304.8;
            resultDimAndShape.Depth = depth + offset;

            // Exported openings keep their stored size; only the face offset is recomputed.
            if (item.Pair.OpeningStatus == Enums.OpeningType.Exported)
            {
                resultDimAndShape.H = item.Pair.InsertedDimentions.HeightOrOuterDiameter;
                resultDimAndShape.W = item.Pair.InsertedDimentions.WidthOrInnerDiameter;
                // Plane facing into the wall, moved by depth along the negated normal, so it lies
                // on the far side from the insertion point.
                var insertionPlane = PlaneUtils.NewPlane(item.InsertionData.InsertionPointNormal.Negate(), item.InsertionData.InsertionPoint + item.InsertionData.InsertionPointNormal.Negate() * depth);

                // Direction from the insertion point toward its projection on the far plane, which
                // is the direction CalculateFaceOffset casts its corner lines along.
                var openToHostDir = VectorUtils.GetVector(item.InsertionData.InsertionPoint, ProjectionUtils.PointProjectionOnPlane(insertionPlane, item.InsertionData.InsertionPoint));
                // A fixed 0.0066 ft is added on top of the measured offset.
                resultDimAndShape.FaceOffset = CalculateFaceOffset(item, openToHostDir, resultDimAndShape) + 0.0066;
            }
            else
            {
                // Direction across the wall, from the entry intersection to the opposite one.
                var openingDir = VectorUtils.GetVector(item.InsertionData.IntersectionPoint, item.InsertionData.IntersectionOppositePoint);

                // Corners are built with the element's own width and height vectors, centred on
                // the intersection point, not with the host's vectors.
                var tc = item.InsertionData.IntersectionPoint + item.Pair.WHV.HeigthVector * finalH / 2.0;
                var bc = item.InsertionData.IntersectionPoint + item.Pair.WHV.HeigthVector.Negate() * finalH / 2.0;

                var tl = tc + item.Pair.WHV.WidthVector.Negate() * finalW / 2.0;
                var tr = tc + item.Pair.WHV.WidthVector * finalW / 2.0;

                var bl = bc + item.Pair.WHV.WidthVector.Negate() * finalW / 2.0;
                var br = bc + item.Pair.WHV.WidthVector * finalW / 2.0;

                // Unbound lines are used so that a face can be hit on either side of the corner.
                var tlOpHDirLine = LineUtils.NewLineUnbound(tl, openingDir);
                var trOpHDirLine = LineUtils.NewLineUnbound(tr, openingDir);
                var blOpHDirLine = LineUtils.NewLineUnbound(bl, openingDir);
                var brOpHDirLine = LineUtils.NewLineUnbound(br, openingDir);

                // Flat plane through the insertion point; the corner lines' hits on it sit at the
                // chord, while the hits on the cylinder sit on the curve.
                var faceProjPlane = PlaneUtils.NewPlane(item.InsertionData.InsertionPointNormal, item.InsertionData.InsertionPoint);
                var toPlaneProjTopLeft = IntersectionUtils.CurvePlaneIntersection(tlOpHDirLine, faceProjPlane, true);
                var toPlaneProjTopRight = IntersectionUtils.CurvePlaneIntersection(trOpHDirLine, faceProjPlane, true);
                var toPlaneProjBottomLeft = IntersectionUtils.CurvePlaneIntersection(blOpHDirLine, faceProjPlane, true);
                var toPlaneProjBottomRight = IntersectionUtils.CurvePlaneIntersection(brOpHDirLine, faceProjPlane, true);

                // The indexer throws if the key is missing; the cast gives null if the entry is
                // not a CylindricalFace.
                var inc = (item.InsertionData.AdditionalData["InsertionFacePlane"] as CylindricalFace);
                var inscPPTL = IntersectionUtils.FindIntersectionMethod(tlOpHDirLine, inc);
                // A line can cross a cylinder twice, so the hit nearest the corner is kept. If
                // there is no result or it is empty, the value is null.
                var inscPPTLAcc = inscPPTL?.OrderBy(x => x.DistanceTo(tl))?.FirstOrDefault();
                var inscPPTR = IntersectionUtils.FindIntersectionMethod(trOpHDirLine, inc);
                var inscPPTRAcc = inscPPTR?.OrderBy(x => x.DistanceTo(tr))?.FirstOrDefault();
                var inscPPBL = IntersectionUtils.FindIntersectionMethod(blOpHDirLine, inc);
                var inscPPBLAcc = inscPPBL?.OrderBy(x => x.DistanceTo(bl))?.FirstOrDefault();
                var inscPPBR = IntersectionUtils.FindIntersectionMethod(brOpHDirLine, inc);
                var inscPPBRAcc = inscPPBR?.OrderBy(x => x.DistanceTo(br))?.FirstOrDefault();

                var incOpo = (item.InsertionData.AdditionalData["InsertionOpositeFacePlane"] as CylindricalFace);
                var oinscPPTL = IntersectionUtils.FindIntersectionMethod(tlOpHDirLine, incOpo);
                var oinscPPTLAcc = oinscPPTL?.OrderBy(x => x.DistanceTo(tl))?.FirstOrDefault();
                var oinscPPTR = IntersectionUtils.FindIntersectionMethod(trOpHDirLine, incOpo);
                var oinscPPTRAcc = oinscPPTR?.OrderBy(x => x.DistanceTo(tr))?.FirstOrDefault();
                var oinscPPBL = IntersectionUtils.FindIntersectionMethod(blOpHDirLine, incOpo);
                var oinscPPBLAcc = oinscPPBL?.OrderBy(x => x.DistanceTo(bl))?.FirstOrDefault();
                var oinscPPBR = IntersectionUtils.FindIntersectionMethod(brOpHDirLine, incOpo);
                var oinscPPBRAcc = oinscPPBR?.OrderBy(x => x.DistanceTo(br))?.FirstOrDefault();

                // Entries can be null where a corner line missed a face.
                var fullPointList = new List<XYZ>
                {
                    item.InsertionData.IntersectionPoint,
                    item.InsertionData.IntersectionOppositePoint,
                    toPlaneProjTopLeft,
                    toPlaneProjTopRight,
                    toPlaneProjBottomLeft,
                    toPlaneProjBottomRight,
                    inscPPTLAcc,
                    inscPPTRAcc,
                    inscPPBLAcc,
                    inscPPBRAcc,
                    oinscPPTLAcc,
                    oinscPPTRAcc,
                    oinscPPBLAcc,
                    oinscPPBRAcc,
                };
                //offseted points
                var fpInsPlane = PlaneUtils.NewPlane(item.InsertionData.InsertionPointNormal.Negate(), item.InsertionData.InsertionPoint + item.InsertionData.InsertionPointNormal.Negate() * depth);
                // Hits on the far plane are added so that the measured width and height cover the
                // whole depth of the opening.
                var fpTlOff = IntersectionUtils.CurvePlaneIntersection(tlOpHDirLine, fpInsPlane, true);
                var fpTrOff = IntersectionUtils.CurvePlaneIntersection(trOpHDirLine, fpInsPlane, true);
                var fpBlOff = IntersectionUtils.CurvePlaneIntersection(blOpHDirLine, fpInsPlane, true);
                var fpBrOff = IntersectionUtils.CurvePlaneIntersection(brOpHDirLine, fpInsPlane, true);
                fullPointList.Add(fpTlOff);
                fullPointList.Add(fpTrOff);
                fullPointList.Add(fpBlOff);
                fullPointList.Add(fpBrOff);

                //GEt W and H Based on project points on W and H

                var wLineOnWall = LineUtils.NewLineUnbound(item.InsertionData.InsertionPoint, item.InsertionData.WVonHost);

                var heightLineOnWall = LineUtils.NewLineUnbound(item.InsertionData.InsertionPoint, item.InsertionData.HVonHost);

                // After sorting along the host width vector, the first and last projections bound
                // the opening; for example, projections at -0.3, 0.1 and 0.4 give W = 0.7.
                var projOnLine = ProjectionUtils.GetPointsProjectedPerpendicular(wLineOnWall, fullPointList);
                projOnLine = PointUtils.SortPointsInDirection(projOnLine, item.InsertionData.WVonHost);
                var projOnHeightLine = ProjectionUtils.GetPointsProjectedPerpendicular(heightLineOnWall, fullPointList);
                projOnHeightLine = PointUtils.SortPointsInDirection(projOnHeightLine, item.InsertionData.HVonHost);

                resultDimAndShape.W = projOnLine.First().DistanceTo(projOnLine.Last());
                resultDimAndShape.H = projOnHeightLine.First().DistanceTo(projOnHeightLine.Last());

                // Same direction as in the exported branch, taken from the same far plane.
                var openToHostDir = VectorUtils.GetVector(item.InsertionData.InsertionPoint, ProjectionUtils.PointProjectionOnPlane(fpInsPlane, item.InsertionData.InsertionPoint));
                // The face offset uses the measured W and H, even when the DefinedSize branch
                // below replaces them.
                resultDimAndShape.FaceOffset = CalculateFaceOffset(item, openToHostDir, resultDimAndShape) + 0.0066;

                // A defined size overrides the measured extent with the doubled element size;
                // depth and face offset stay as measured.
                if (item.Pair.OpeningDimensionsType == OpeningSizeType.DefinedSize)
                {
                    resultDimAndShape.W = finalW;
                    resultDimAndShape.H = finalH;
                }
            }
            return resultDimAndShape;
        }

        /// <summary>
        /// Builds a corner box enlarged by the cut offset and, for rectangles, by the top cut
        /// offset. It hits both cylindrical faces with lines through the corners and returns the
        /// largest spread of the points along the insertion normal, never less than the base depth.
        /// </summary>
        private double CalculateDepth(double h, double w,
            DimensionsAndShape dimAndShape,
            OpeningCreationData item)
        {
            // Both extras take the same value, and only for rectangles; one widens the top half
            // and the other the bottom half.
            var extraDepth = item.Pair.CurrentElementForm == OpeningShape.Rectangle ? item.Pair.AdditionalTopCutOffset : 0;
            var extraHeigth = item.Pair.CurrentElementForm == OpeningShape.Rectangle ? item.Pair.AdditionalTopCutOffset : 0;

            // The whole offset is added to each full size, so each side grows by half of it. For
            // example, h = 1.0, offset = 0.1 and extra = 0.05 put both centres 0.575 from the
            // intersection point.
            var offset = item.Pair.CutOffset;

            var openingDir = VectorUtils.GetVector(item.InsertionData.IntersectionPoint, item.InsertionData.IntersectionOppositePoint);

            // Uses the original corner coordinates: w and h here are the doubled sizes passed in
            // from Provide.
            var tc = item.InsertionData.IntersectionPoint + item.Pair.WHV.HeigthVector * (h + offset + extraDepth) / 2.0;
            var bc = item.InsertionData.IntersectionPoint + item.Pair.WHV.HeigthVector.Negate() * (h + offset + extraHeigth) / 2.0;

            var tl = tc + item.Pair.WHV.WidthVector.Negate() * (w + offset) / 2.0;
            var tr = tc + item.Pair.WHV.WidthVector * (w + offset) / 2.0;

            var bl = bc + item.Pair.WHV.WidthVector.Negate() * (w + offset) / 2.0;
            var br = bc + item.Pair.WHV.WidthVector * (w + offset) / 2.0;

            var tlOpHDirLine = LineUtils.NewLineUnbound(tl, openingDir);
            var trOpHDirLine = LineUtils.NewLineUnbound(tr, openingDir);
            var blOpHDirLine = LineUtils.NewLineUnbound(bl, openingDir);
            var brOpHDirLine = LineUtils.NewLineUnbound(br, openingDir);

            var inc = (item.InsertionData.AdditionalData["InsertionFacePlane"] as CylindricalFace);
            var inscPPTL = IntersectionUtils.FindIntersectionMethod(tlOpHDirLine, inc);
            var inscPPTLAcc = inscPPTL?.OrderBy(x => x.DistanceTo(tl))?.FirstOrDefault();
            var inscPPTR = IntersectionUtils.FindIntersectionMethod(trOpHDirLine, inc);
            var inscPPTRAcc = inscPPTR?.OrderBy(x => x.DistanceTo(tr))?.FirstOrDefault();
            var inscPPBL = IntersectionUtils.FindIntersectionMethod(blOpHDirLine, inc);
            var inscPPBLAcc = inscPPBL?.OrderBy(x => x.DistanceTo(bl))?.FirstOrDefault();
            var inscPPBR = IntersectionUtils.FindIntersectionMethod(brOpHDirLine, inc);
            var inscPPBRAcc = inscPPBR?.OrderBy(x => x.DistanceTo(br))?.FirstOrDefault();

            var incOpo = (item.InsertionData.AdditionalData["InsertionOpositeFacePlane"] as CylindricalFace);
            var oinscPPTL = IntersectionUtils.FindIntersectionMethod(tlOpHDirLine, incOpo);
            var oinscPPTLAcc = oinscPPTL?.OrderBy(x => x.DistanceTo(tl))?.FirstOrDefault();
            var oinscPPTR = IntersectionUtils.FindIntersectionMethod(trOpHDirLine, incOpo);
            var oinscPPTRAcc = oinscPPTR?.OrderBy(x => x.DistanceTo(tr))?.FirstOrDefault();
            var oinscPPBL = IntersectionUtils.FindIntersectionMethod(blOpHDirLine, incOpo);
            var oinscPPBLAcc = oinscPPBL?.OrderBy(x => x.DistanceTo(bl))?.FirstOrDefault();
            var oinscPPBR = IntersectionUtils.FindIntersectionMethod(brOpHDirLine, incOpo);
            var oinscPPBRAcc = oinscPPBR?.OrderBy(x => x.DistanceTo(br))?.FirstOrDefault();

            // Unlike Provide, this list starts from the insertion point rather than the
            // intersection point and leaves out the hits on the flat tangent plane.
            var fullPointList = new List<XYZ>
            {
                item.InsertionData.InsertionPoint,
                item.InsertionData.IntersectionOppositePoint,

                inscPPTLAcc,
                inscPPTRAcc,
                inscPPBLAcc,
                inscPPBRAcc,
                oinscPPTLAcc,
                oinscPPTRAcc,
                oinscPPBLAcc,
                oinscPPBRAcc,
            };
            // The normal is the insertion normal, so the depth is measured square to the face at
            // the insertion point rather than along the opening direction.
            var depth = CalculateDepthByDistanceBetweenPlanesInPoints(fullPointList, item.InsertionData.InsertionPointNormal);

            // Clamps the result to the provider's base depth, which also covers a 0 or
            // double.MinValue result from the helper.
            if (depth < dimAndShape.Depth)
                depth = dimAndShape.Depth;

            return depth;
        }

        /// <summary>
        /// Builds the W×H rectangle on the insertion point with the host's width and height
        /// vectors. It casts each corner along openingToHostDir onto the insertion cylinder and
        /// returns the largest corner-to-face distance.
        /// </summary>
        private double CalculateFaceOffset(OpeningCreationData item, XYZ openingToHostDir, DimensionsAndShape dimAndShape)
        {
            var inc = (item.InsertionData.AdditionalData["InsertionFacePlane"] as CylindricalFace);

            // Reads the H and W already stored in dimAndShape, so Provide must set them before
            // calling this method.
            var tc = item.InsertionData.InsertionPoint + item.InsertionData.HVonHost * dimAndShape.H / 2.0;
            var bc = item.InsertionData.InsertionPoint + item.InsertionData.HVonHost.Negate() * dimAndShape.H / 2.0;

            var tl = tc + item.InsertionData.WVonHost.Negate() * dimAndShape.W / 2.0;
            var tr = tc + item.InsertionData.WVonHost * dimAndShape.W / 2.0;

            var bl = bc + item.InsertionData.WVonHost.Negate() * dimAndShape.W / 2.0;
            var br = bc + item.InsertionData.WVonHost * dimAndShape.W / 2.0;

            var tlRliine = LineUtils.NewLineUnbound(tl, openingToHostDir);
            var inscPPTL = IntersectionUtils.FindIntersectionMethod(tlRliine, inc);
            // The hit nearest the corner is kept, as in Provide; a miss leaves null.
            var inscPPTLAcc = inscPPTL?.OrderBy(x => x.DistanceTo(tl))?.FirstOrDefault();
            var tlVect = VectorUtils.GetVector(tl, inscPPTLAcc);
            var trOpHDirLine = LineUtils.NewLineUnbound(tr, openingToHostDir);
            var inscPPTR = IntersectionUtils.FindIntersectionMethod(trOpHDirLine, inc);
            var inscPPTRAcc = inscPPTR?.OrderBy(x => x.DistanceTo(tr))?.FirstOrDefault();
            var trVect = VectorUtils.GetVector(tr, inscPPTRAcc);
            var blOpHDirLine = LineUtils.NewLineUnbound(bl, openingToHostDir);
            var inscPPBL = IntersectionUtils.FindIntersectionMethod(blOpHDirLine, inc);
            var inscPPBLAcc = inscPPBL?.OrderBy(x => x.DistanceTo(bl))?.FirstOrDefault();
            var blVect = VectorUtils.GetVector(bl, inscPPBLAcc);
            var brOpHDirLine = LineUtils.NewLineUnbound(br, openingToHostDir);
            var inscPPBR = IntersectionUtils.FindIntersectionMethod(brOpHDirLine, inc);
            var inscPPBRAcc = inscPPBR?.OrderBy(x => x.DistanceTo(br))?.FirstOrDefault();
            var brVect = VectorUtils.GetVector(br, inscPPBRAcc);

            // When each corner vector matches the cast direction within 0.0001 per comparison, the
            // offset is reported as 0.
            if (
                PointUtils.IsTwoPointsEqualByDoubleComparison(openingToHostDir, tlVect, 0.0001) &&
                PointUtils.IsTwoPointsEqualByDoubleComparison(openingToHostDir, trVect, 0.0001) &&
                PointUtils.IsTwoPointsEqualByDoubleComparison(openingToHostDir, blVect, 0.0001) &&
                PointUtils.IsTwoPointsEqualByDoubleComparison(openingToHostDir, brVect, 0.0001))
                return 0;

            // A corner with no hit falls back to itself and adds a distance of 0, so missing hits
            // never raise the maximum.
            return new List<double>() { tl?.DistanceTo(inscPPTLAcc ?? tl) ?? 0,
                tr?.DistanceTo(inscPPTRAcc ?? tr) ?? 0,
                bl?.DistanceTo(inscPPBLAcc ?? bl) ?? 0,
                br?.DistanceTo(inscPPBRAcc ?? br) ?? 0,}.Max();
        }

        /// <summary>
        /// Every plane shares one normal, so the largest distance between any two of them equals
        /// the spread of the points along that normal. For example, points at 0, 0.2 and 0.5 along
        /// the normal give 0.5.
        /// </summary>
        private double CalculateDepthByDistanceBetweenPlanesInPoints(List<XYZ> allPoints, XYZ insertionPointNormal)
        {
            try
            {
                if (!allPoints.IsNullOrEmptyIList() && insertionPointNormal != null)
                {
                    var planes = new List<Plane>();

                    // One plane per point, including null entries, is passed to NewPlane as is.
                    allPoints.ForEach(x => planes.Add(PlaneUtils.NewPlane(insertionPointNormal, x)));

                    // With a single point no pair exists, and double.MinValue is returned; the
                    // caller then lifts it to the base depth.
                    double maxDistance = double.MinValue;

                    for (int i = 0; i < planes.Count; i++)
                    {
                        // Each unordered pair is checked twice; the maximum is unaffected.
                        for (int j = 0; j < planes.Count; j++)
                        {
                            if (i != j)
                            {
                                double distance = PlaneUtils.GetDistanceBetweenPlanes(
                                    planes[i], planes[j]);

                                if (distance > maxDistance)
                                {
                                    maxDistance = distance;
                                }
                            }
                        }
                    }
                    return maxDistance;
                }
            }
            catch { }
            // Reached when the list is empty or null, when the normal is null, or after any
            // exception swallowed by the catch above.
            return 0;
        }
    }
}
