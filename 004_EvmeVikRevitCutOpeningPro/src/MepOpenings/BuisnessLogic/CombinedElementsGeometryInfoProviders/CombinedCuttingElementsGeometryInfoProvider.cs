/*
 * Finds one overall opening box for a combined cutting element, which groups several MEP curves,
 * fittings or IFC elements that pass through one host. The host datum provider supplies the host's
 * front and back faces and the width, height and basis vectors. The box is measured from the
 * solids of the kept sub-elements between those faces. The result is written back into the pair: a
 * location line along the depth axis, an identity taken from the datum connector's owner,
 * insulation, shape, transformed vectors and final dimensions. Any exception stops the work and
 * returns the pair as filled so far.
 */
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.CombinedElementsGeometryInfoProviders
{
    using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
    using Autodesk.Revit.DB;
    using System;
    using System.Collections.Generic;
    using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers.FittingsInfoProviders;
    using EvmeVik.Utilities;
    using EvmeVik.Geometry;
    using System.Linq;
    using EvmeVik.Geometry.Extensions;
    using EvmeVik.Revit.CutOpeningPro.Models.Pair;
    using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers;
    using EvmeVik.Revit.CutOpeningPro.Models.Categories;

    /// <summary>
    /// CombinedCuttingElementsGeometryInfoProvider
    /// </summary>
    public class CombinedCuttingElementsGeometryInfoProvider
    {
        /// <summary>
        /// Core manager that supplies the BIM parser's providers and the pair transform functions
        /// used throughout.
        /// </summary>
        private CoBimCoreManager _coCore;

        /// <summary>
        /// Initializes a new instance of the <see cref="CombinedCuttingElementsGeometryInfoProvider"/> class.
        /// </summary>
        /// <param name="coCore">coCore.</param>
        public CombinedCuttingElementsGeometryInfoProvider(CoBimCoreManager coCore)
        {
            _coCore = coCore;
        }

        /// <summary>
        /// FillCombiedCuttingElementsInfo.
        /// </summary>
        /// <param name="pair">pair.</param>
        /// <returns>pair.</returns>
        public ElementPair FillCombiedCuttingElementsInfo(ElementPair pair)
        {
            // Every failure is swallowed here, so callers only ever get the same pair back, which
            // may be untouched or only partly updated.
            try
            {
                var cce = pair.CuttingElement as CombinedCuttingElement;
                if (cce != null)
                {
                    // The datum is resolved for the whole group of sub-elements, not for a single
                    // one, so the faces and vectors are shared by the box.
                    var whDataResult = _coCore.BimParser.InitialHostDatumInfoForFittingsProvider.Provide(new ElementPairAndCuttingElement(pair, cce.CuttingElements));
                    if (whDataResult != null)
                    {
                        if (!CollectionUtils.IsNullOrEmptyIList(whDataResult.FrontBackFaces))
                        {
                            // Only solids of the elements the filter keeps are measured, so
                            // sub-elements rejected for their angle to the host normal do not
                            // widen the box.
                            var solids = RemoveAnyPerpendicularToHostNormalMepCurves(pair, cce.CuttingElements, whDataResult.WhVectorsResult.HostNormal)
                                .Select(x => x.oElement).ToList().GetSolids();
                            if (!CollectionUtils.IsNullOrEmptyIList(solids))
                            {
                                var faces = solids.GetFaces();
                                if (!CollectionUtils.IsNullOrEmptyIList(faces))
                                {
                                    // Edge points of every face are deduplicated before they are
                                    // used for the width, height and depth extents.
                                    var pnts = faces.GetPointsOfFaceEadges().GetDistinctPoints()?.ToList();
                                    if (!CollectionUtils.IsNullOrEmptyIList(pnts))
                                    {
                                        // Uses the first two entries of FrontBackFaces as the two
                                        // host faces; the points taken are edge points lying
                                        // between them plus the points of the curves where each
                                        // host face cuts the solids.
                                        var pntsBetween = pnts.FindPointsBetweenFaces(whDataResult.FrontBackFaces[0], whDataResult.FrontBackFaces[1]);
                                        var crvsFirst = whDataResult.FrontBackFaces[0].CollectIntersections(faces);
                                        var crvsLast = whDataResult.FrontBackFaces[1].CollectIntersections(faces);
                                        pntsBetween.AddRange(crvsFirst.GetAllPoints());
                                        pntsBetween.AddRange(crvsLast.GetAllPoints());
                                        if (!CollectionUtils.IsNullOrEmptyIList(pntsBetween))
                                        {
                                            // Width and height are measured along lines through
                                            // the middle point of the collected points: the two
                                            // most distant points found on each line give the
                                            // extent.
                                            var mdMiddlePoint = pntsBetween.GetMiddlePoint();
                                            var cvWidthVector = mdMiddlePoint.NewLine(whDataResult.WhVectorsResult.WhVectors.WidthVector);
                                            var distantWidth = pntsBetween.GetOnCurve(cvWidthVector).GetMostDistantTwoPoints().ToList();
                                            var width = distantWidth[0].DistanceTo(distantWidth[1]);
                                            var cvHeigthVector = mdMiddlePoint.NewLine(whDataResult.WhVectorsResult.WhVectors.HeigthVector);
                                            var distaHeigth = pntsBetween.GetOnCurve(cvHeigthVector).GetMostDistantTwoPoints().ToList();
                                            var higth = distaHeigth[0].DistanceTo(distaHeigth[1]);
                                            // Lines along the height vector through the width
                                            // extremes and lines along the width vector through
                                            // the height extremes cross at the four corners of the
                                            // box. For example, width extremes at x = 0 and 2 and
                                            // height extremes at y = 0 and 4 give corners (0,0),
                                            // (0,4), (2,0), (2,4) and a middle point of (1,2).
                                            var cvHWidthStart = distantWidth[0].NewLine(whDataResult.WhVectorsResult.WhVectors.HeigthVector);
                                            var cvHWidthEnd = distantWidth[1].NewLine(whDataResult.WhVectorsResult.WhVectors.HeigthVector);
                                            var cvWHeigthStart = distaHeigth[0].NewLine(whDataResult.WhVectorsResult.WhVectors.WidthVector);
                                            var cvWHeigthEnd = distaHeigth[1].NewLine(whDataResult.WhVectorsResult.WhVectors.WidthVector);
                                            var cvDepth = (new List<XYZ>()
                                            {
                                                cvHWidthStart.GetIntersectionPoint(cvWHeigthStart),
                                                cvHWidthStart.GetIntersectionPoint(cvWHeigthEnd),
                                                cvHWidthEnd.GetIntersectionPoint(cvWHeigthStart),
                                                cvHWidthEnd.GetIntersectionPoint(cvWHeigthEnd)
                                            }).GetMiddlePoint().NewLine(whDataResult.WhVectorsResult.WhVectors.BasisVector);
                                            // The depth extent uses all edge points, not only
                                            // those between the host faces, and the two ends are
                                            // ordered against the basis vector to fix the line's
                                            // direction.
                                            var pointsOrdered = pnts.GetOnCurve(cvDepth).GetMostDistantTwoPoints().OrderPoints(whDataResult.WhVectorsResult.WhVectors.BasisVector.Negate());
                                            var curve = pointsOrdered[0].NewLine(pointsOrdered[1], true);
                                            // The line is moved into the pair's coordinates by the
                                            // parser's transform function before it is stored as
                                            // the location line.
                                            var cLocLine = _coCore.BimParser.TransformPairLcFunc.Invoke(pair, curve);
                                            pair.CuttingElement.LocationLine = new EvmeVik.ElementUtils.StorageClasses.LinePoints(CurveUtils.GetEndPoint(cLocLine, 0), CurveUtils.GetEndPoint(cLocLine, 1));
                                            // The combined element takes on the identity and
                                            // category of the datum connector's owner, so its Id,
                                            // GUID and original values all point to that element.
                                            pair.CuttingElement.oElement = whDataResult.WhVectorsResult.WhVectors.Connector.Owner;
                                            pair.CuttingElement.Category = new CategoryInfo(pair.CuttingElement.oElement);
                                            pair.CuttingElement.OriginalId = pair.CuttingElement.oElement.Id.IntegerValue;
                                            pair.CuttingElement.OriginalGUID = pair.CuttingElement.oElement.UniqueId;
                                            pair.CuttingElement.Id = pair.CuttingElement.oElement.Id.IntegerValue;
                                            pair.CuttingElement.GUID = pair.CuttingElement.oElement.UniqueId;

                                            // Sub-element dimensions and insulation must be filled
                                            // before the combined insulation is taken as their
                                            // maximum.
                                            FillDimensionsForAllCuttingElements(cce);
                                            cce.CuttingElements.ForEach(ce => {
                                                ElementPairUtils.FillInsulationThicness(ce, ce.oElement);
                                            });

                                            pair.CuttingElement.InsulationThickness = cce.CuttingElements.Max(x => x.InsulationThickness);

                                            // The shape is needed before the round check below,
                                            // which reads CurrentElementForm.
                                            pair.ElementForm = _coCore.BimParser.ShapeByCuttingElementCachedProvider.Provide(pair);
                                            pair.CurrentElementForm = pair.ElementForm;

                                            pair.WHV = whDataResult.WhVectorsResult.WhVectors;
                                            // The stored WHV keeps the untransformed vectors,
                                            // while WidthVector and HeightVector hold their
                                            // transformed forms.
                                            pair.WidthVector = new EvmeVik.ElementUtils.StorageClasses.XYZPoint(_coCore.BimParser.TransformPairVecFunc.Invoke(pair, pair.WHV.WidthVector));
                                            pair.HeightVector = new EvmeVik.ElementUtils.StorageClasses.XYZPoint(_coCore.BimParser.TransformPairVecFunc.Invoke(pair, pair.WHV.HeigthVector));
                                            if (pair.CurrentElementForm == Enums.OpeningShape.Round)
                                            {
                                                // A round opening uses the diagonal of the box as
                                                // its size, so the circle covers the whole
                                                // rectangle: width 3 and height 4 give 5 for both.
                                                width = higth = Math.Sqrt(Math.Pow(higth, 2) + Math.Pow(width, 2));
                                            }

                                            // Depth is passed as 0 and the source marks the size
                                            // as measured from the combined fittings and curves.
                                            pair.Dimentions = new CutOpeningPro.Models.Dimensions.DimensionsInfo(higth, width, 0, CutOpeningPro.Models.Dimensions.DimensionsSource.CombinedFittingsWithMepCurves);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
            }

            return pair;
        }

        /// <summary>
        /// Fittings and IFC elements are always kept. Other elements are kept only when the angle
        /// between the host normal and their transformed location-curve direction passes the global
        /// angle check. As a side effect each checked curve's transformed line is stored in its LC.
        /// If anything throws, the partial result is dropped and the whole input list is returned,
        /// though LC may already be set on some elements.
        /// </summary>
        private List<CuttingElement> RemoveAnyPerpendicularToHostNormalMepCurves(ElementPair pair, List<CuttingElement> cuttingElements, XYZ hostNormal)
        {
            List<CuttingElement> result = new List<CuttingElement>();
            try
            {
                foreach (var ce in cuttingElements)
                {
                    if (GlobalParametersOpenings.IsFittingCuttingElement(ce.oElement) || ce.IsIFCElement)
                    {
                        result.Add(ce);
                    }
                    else
                    {
                        var cLocLine = _coCore.BimParser.TransformPairLcFunc.Invoke(pair, CutDocumentManager.GetLocationCurveCurve(ce.oElement));
                        ce.LC = cLocLine;
                        if (GlobalParametersOpenings.IsValidAngleBetweenIntersectingHostAndCuttingElement(
                            hostNormal.GetSmallestAngle(cLocLine.Direction())))
                        {
                            result.Add(ce);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                result = cuttingElements;
            }

            return result;
        }

        /// <summary>
        /// FillDimensionsForAllCuttingElements.
        /// </summary>
        /// <param name="cce">cce.</param>
        public void FillDimensionsForAllCuttingElements(CombinedCuttingElement cce)
        {
            /// Заполняем габариты для каждого вычитаемого ОЭ:
            if (cce != null && !CollectionUtils.IsNullOrEmptyIList(cce.CuttingElements))
            {
                foreach (var ce in cce.CuttingElements)
                {
                    // Each sub-element's size comes from the cached dimensions provider, replacing
                    // any value it held.
                    ce.Dimensions = _coCore.BimParser.DimensionsInfoCachedProvider.Provide(ce);
                }
            }
        }
    }
}
