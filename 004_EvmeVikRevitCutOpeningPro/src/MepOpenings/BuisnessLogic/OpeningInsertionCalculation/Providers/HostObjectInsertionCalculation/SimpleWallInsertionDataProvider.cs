/*
 * Finds the insertion data for an opening where an MEP element crosses a straight wall. First the
 * cutting element's location curve must not be parallel to the wall's location line. Then it
 * follows the same steps as the floor provider: host datum, face intersection, a plane on the
 * entry face, the insertion point, and the width and height vectors. Each failure is reported as
 * an exclude category and reason on the returned data rather than thrown.
 */
using System;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Geometry;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndForms;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers.HostObjectInsertionCalculation
{
    public class SimpleWallInsertionDataProvider : IInsertionDataProvider, IValueProvider<ElementPair, IOpeningInsertionData>
    {
        private readonly CoBimCoreManager _coCore;
        private readonly IValueProvider<ElementPair, IHostDatumInfo> _hostDatumProvider;
        private readonly IValueProvider<Tuple<ElementPair, HostObjectDatumInfo>, IntersectionsResult> _intersectionResultProvider;

        public SimpleWallInsertionDataProvider(CoBimCoreManager coCore, IValueProvider<ElementPair, IHostDatumInfo> hostDatumProvider, IValueProvider<Tuple<ElementPair, HostObjectDatumInfo>, IntersectionsResult> intersectionResultProvider)
        {
            _coCore = coCore;
            _hostDatumProvider = hostDatumProvider;
            _intersectionResultProvider = intersectionResultProvider;
        }

        public IOpeningInsertionData Provide(ElementPair item)
        {
            IOpeningInsertionData result = new OpeningInsertionData();

            try
            {
                // A host datum that is not a HostObjectDatumInfo counts as unparsable geometry.
                var hostDatum = _hostDatumProvider.Provide(item) as HostObjectDatumInfo;
                if (hostDatum != null)
                {
                    // Both the parallel test and the intersection need the cutting element's
                    // location curve, so a cutting element without one throws and ends in the
                    // catch as UnexpectedErrorOccured.
                    var cuttingElementLc = item.CuttingElement.LC.Clone();
                    // A run along the wall, within the 0.1 tolerance used here, has no usable
                    // crossing, so it is excluded as ParallelToLocationLine before any
                    // intersection work is done.
                    if (!CurveUtils.AreParallel(cuttingElementLc, hostDatum.LC, 0.1))
                    {
                        var intersectionResult = _intersectionResultProvider.Provide(Tuple.Create(item, hostDatum));
                        if (intersectionResult == null)
                        {
                            result.InsertionStatusCategory = ExcludeCategory.NotSupportedIntersection;
                            result.InsertionStatus = ExcludeReason.IntersectionNotFoundForLocationLine;
                            return result;
                        }

                        result.FullIntersection = intersectionResult.FullIntersection;
                        
                        result.InsertionFace = intersectionResult.IntersectionFace.F;
                        result.InsertionReference = intersectionResult.IntersectionFace.R;
                        result.IntersectionPoint = intersectionResult.Intersection;
                        result.InsertionPointNearest = intersectionResult.IntersectionNearestPoint;
                        result.InsertionOppositeFace = intersectionResult.IntersectionOpositeFace.F;
                        result.IntersectionOppositePoint = intersectionResult.IntersectionOposite;
                        

                        var nLine = FaceUtils.GetNormal(result.InsertionFace);
                        Exception ex = null;
                        var plane = PlaneUtils.NewPlane(nLine, result.IntersectionPoint, true, ref ex);
                        if (plane != null)
                        {
                            // Exported openings keep their recorded point. Others use the midpoint
                            // between the entry and opposite points projected onto the entry
                            // plane, so through a wall 0.5 thick the point lands on the entry
                            // face, level with the middle of the crossing.
                            if (item.OpeningStatus == OpeningType.Exported)
                            {
                                result.InsertionPoint = item.InsertedPoint.GetXYZ();
                            }
                            else
                            {
                                result.InsertionPoint =
                                    ProjectionUtils.PointProjectionOnPlane(plane,
                                        PointUtils.GetMiddlePoint(result.IntersectionPoint, result.IntersectionOppositePoint));
                            }
                            result.InsertionPointNormal = nLine;
                            // The height vector is the projected width vector turned a quarter
                            // turn about the face normal at the insertion point. WHProvider then
                            // corrects both vectors against the pair.
                            result.WVonHost = VectorUtils.GetVectorOnPlane(item.WHV.WidthVector, plane);
                            var rotation = Transform.CreateRotationAtPoint(nLine, Math.PI * 0.5, result.InsertionPoint);
                            result.HVonHost = rotation.OfVector(result.WVonHost);
                            WHProvider.CorrectWHVectorsOnHost(result, item);
                            result.HostDatum = hostDatum;
                        }
                        else
                        {
                            if (ex != null)
                            {
                                // This HResult or message is taken to mean the point is outside
                                // the modelling bounds. Any other plane failure, including one
                                // with no exception, becomes UnexpectedErrorOccured.
                                if (ex.HResult == -2146233088 || (!String.IsNullOrWhiteSpace(ex.Message) && ex.Message.Contains("point lies outside of Revit")))
                                {
                                    result.InsertionStatusCategory = ExcludeCategory.NotSupportedIntersection;
                                    result.InsertionStatus = ExcludeReason.OutOfRevitBounds;
                                    return result;
                                }
                            }
                            result.InsertionStatusCategory = ExcludeCategory.NotSupportedIntersection;
                            result.InsertionStatus = ExcludeReason.UnexpectedErrorOccured;
                        }
                    }
                    else
                    {
                        result.InsertionStatusCategory = ExcludeCategory.NotSupportedIntersection;
                        result.InsertionStatus = ExcludeReason.ParallelToLocationLine;
                    }
                }
                else
                {
                    result.InsertionStatusCategory = ExcludeCategory.NotSupportedIntersection;
                    result.InsertionStatus = ExcludeReason.CouldNotParseHostElementGeometry;
                }
            }
            catch (Exception)
            {
                // Sets only the reason; the category keeps whatever value it had when the
                // exception was thrown.
                result.InsertionStatus = ExcludeReason.UnexpectedErrorOccured;
            }
            return result;
        }
        
        /// <summary>
        /// Needs a Wall host whose location curve is a Line. Arc walls fail this test and are left
        /// to the arc-wall providers.
        /// </summary>
        public static bool IsSimpleWall(ElementPair item)
        {
            return (item?.HostElement?.oElement != null) && 
                   (item?.HostElement?.oElement as Wall != null) &&
                   LocationUtils.GetLocationCurveCurve(item?.HostElement?.oElement) as Line != null;
        }
    }
}
