/*
 * Computes where and how an opening is placed in a wall whose location curve is an arc. Provide
 * asks the injected datum provider for the host's HostObjectDatumInfo and passes it, with the
 * pair, to the injected intersection provider. It then copies the faces and points found into an
 * OpeningInsertionData. The insertion point is where a radial line from the arc centre meets the
 * insertion face, and the width and height vectors are laid on the plane normal to that radial
 * direction. Failures set an exclusion category and reason on the result instead of propagating,
 * and IsArcWall tells whether a pair's host suits this provider.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementUtils;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.Geometry;
using EvmeVik.Utilities;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers.HostObjectInsertionCalculation
{
    public class ArcWallInsertionDataProvider : IInsertionDataProvider
    {
        private readonly CoBimCoreManager _docH;
        private readonly IHostDatumProvider _hostDatumProvider;
        private readonly IIntersectionResultProvider _intersectionResultProvider;

        public ArcWallInsertionDataProvider(
            CoBimCoreManager docH,
            IHostDatumProvider hostDatumProvider,
            IIntersectionResultProvider intersectionResultProvider)
        {
            _docH = docH;
            _hostDatumProvider = hostDatumProvider;
            _intersectionResultProvider = intersectionResultProvider;
        }

        /// <summary>
        /// Only the exit through a created plane returns a result with no status set; every other
        /// exit sets InsertionStatus and may leave the insertion fields partly filled or empty, so
        /// the status is what tells success from failure.
        /// </summary>
        public IOpeningInsertionData Provide(ElementPair item)
        {
            IOpeningInsertionData result = new OpeningInsertionData();

            try
            {
                // The datum must be a HostObjectDatumInfo; null or any other type becomes null
                // here and ends in CouldNotParseHostElementGeometry.
                HostObjectDatumInfo datumInfo = _hostDatumProvider.Provide(item) as HostObjectDatumInfo;

                if (datumInfo != null)
                {
                    IntersectionsResult intersections = _intersectionResultProvider.Provide(new Tuple<ElementPair, HostObjectDatumInfo>(item, datumInfo));

                    if (intersections != null)
                    {
                        result.FullIntersection = intersections.FullIntersection;
                        result.InsertionFace = intersections.IntersectionFace.F;
                        result.InsertionReference = intersections.IntersectionFace.R;
                        result.IntersectionPoint = intersections.Intersection;
                        result.InsertionPointNearest = intersections.IntersectionNearestPoint;
                        result.InsertionOppositeFace = intersections.IntersectionOpositeFace.F;
                        result.IntersectionOppositePoint = intersections.IntersectionOposite;

                        //  высчитываем точку на осевой линии для вставки
                        var pointNormal = PointUtils.GetMiddlePoint(result.IntersectionPoint, result.IntersectionOppositePoint);
                        // Worked example: with the arc centred at (0,0,0), an intersection at
                        // (10,0,3) and an opposite point at (12,0,3), the midpoint is (11,0,3),
                        // the centre is lifted to (0,0,3) and the radial vector points along +X.
                        // Lifting the centre to the midpoint's Z keeps that vector horizontal. If
                        // LC is not an Arc, reading Center throws and the catch block marks the
                        // pair UnexpectedErrorOccured.
                        XYZ middleOfArc = (datumInfo.LC as Arc).Center;
                        middleOfArc = new XYZ(middleOfArc.X, middleOfArc.Y, pointNormal.Z);

                        XYZ ArcVectorNormalToFace = VectorUtils.GetVector(middleOfArc, pointNormal);

                        // Unbound, so the insertion face is found wherever it lies along the
                        // radial direction, not only within a segment length.
                        Curve lineArciIntersection =
                            LineUtils.NewLineUnbound(middleOfArc,
                                ArcVectorNormalToFace);
                        
                        // An already exported opening keeps its recorded point, while other
                        // openings are projected onto the insertion face and take its first hit.
                        if (item.OpeningStatus == OpeningType.Exported)
                        {
                            result.InsertionPoint = item.InsertedPoint.GetXYZ();
                        }
                        else
                        {
                            result.InsertionPoint = IntersectionUtils.FindIntersectionMethod(lineArciIntersection, result.InsertionFace)?.FirstOrDefault();
                        }


                        // Falls back to the raw intersection point when the radial line misses the
                        // face; if that is also null, control skips to the
                        // IntersectionNotFoundForLocationLine status below.
                        if (result.InsertionPoint == null)
                        {
                            result.InsertionPoint = result.IntersectionPoint;
                        }
                        

                        if (result.InsertionPoint != null)
                        {
                            Exception ex = null;
                            // When no plane comes back, the else branch inspects the exception
                            // NewPlane may have placed in ex.
                            var iPlane = PlaneUtils.NewPlane(ArcVectorNormalToFace, result.InsertionPoint, true, ref ex);

                            if (iPlane != null)
                            {
                                result.InsertionPointNormal = ArcVectorNormalToFace;

                                // Width is projected onto the plane tangent to the wall at the
                                // insertion point, and height is that vector turned a quarter turn
                                // about the radial axis, so both lie in that plane at right
                                // angles.
                                result.WVonHost = VectorUtils.GetVectorOnPlane(item.WHV.WidthVector, iPlane);

                                Transform rVonHost = Transform.CreateRotationAtPoint(ArcVectorNormalToFace, Math.PI / 2, result.InsertionPoint);

                                result.HVonHost = rVonHost.OfVector(result.WVonHost);

                                WHProvider.CorrectWHVectorsOnHost(result, item);

                                result.HostDatum = datumInfo;
                                // For the Exterior layer the insertion keys take the exterior
                                // curve and plane and the opposite keys take the interior ones;
                                // for Interior they swap. All four entries are read from the
                                // datum's AdditionalData.
                                result.AdditionalData["InsertionSideLC"] =
                                    intersections.Layer == LayerType.Exterior
                                        ? datumInfo.AdditionalData["ExteriorCurve"]
                                        : datumInfo.AdditionalData["InteriorCurve"];
                                result.AdditionalData["InsertionOpositeSideLC"] =
                                    intersections.Layer == LayerType.Interior
                                        ? datumInfo.AdditionalData["ExteriorCurve"]
                                        : datumInfo.AdditionalData["InteriorCurve"];
                                result.AdditionalData["InsertionFacePlane"] =
                                    intersections.Layer == LayerType.Exterior
                                        ? datumInfo.AdditionalData["ExteriorCurvePlaneNearlyUnbound"]
                                        : datumInfo.AdditionalData["InteriorCurvePlaneNearlyUnbound"];
                                result.AdditionalData["InsertionOpositeFacePlane"] =
                                    intersections.Layer == LayerType.Interior
                                        ? datumInfo.AdditionalData["ExteriorCurvePlaneNearlyUnbound"]
                                        : datumInfo.AdditionalData["InteriorCurvePlaneNearlyUnbound"];

                                return result;
                            }
                            else
                            {
                                // Only an exception with this HResult, or a message about a point
                                // outside Revit, becomes OutOfRevitBounds; a null plane without
                                // such an exception falls through to UnexpectedErrorOccured.
                                if (ex != null && ex?.HResult == -2146233088 ||
                                    !string.IsNullOrWhiteSpace(ex?.Message) &&
                                    ex.Message.Contains("point lies outside of Revit"))
                                {
                                    result.InsertionStatusCategory = ExcludeCategory.NotSupportedIntersection;
                                    result.InsertionStatus = ExcludeReason.OutOfRevitBounds;
                                    return result;
                                }
                            }

                            result.InsertionStatusCategory = ExcludeCategory.NotSupportedIntersection;
                            result.InsertionStatus = ExcludeReason.UnexpectedErrorOccured;
                            return result;
                        }
                    }

                    // Reached when the intersection provider returns null or when no insertion
                    // point could be set.
                    result.InsertionStatusCategory = ExcludeCategory.NotSupportedIntersection;
                    result.InsertionStatus = ExcludeReason.IntersectionNotFoundForLocationLine;

                }
                else
                {
                    result.InsertionStatusCategory = ExcludeCategory.NotSupportedIntersection;
                    result.InsertionStatus = ExcludeReason.CouldNotParseHostElementGeometry;
                }
            }
            catch
            {
                // Any exception, such as the arc-centre case above, sets only the reason; the
                // category keeps whatever was assigned before.
                result.InsertionStatus = ExcludeReason.UnexpectedErrorOccured;
            }

            return result;
        }


        /// <summary>
        /// True only when the pair's host element is a Wall whose location curve is an Arc; a null
        /// pair, host or element gives false.
        /// </summary>
        public static bool IsArcWall(ElementPair item)
        {
            if (item?.HostElement?.oElement != null &&
                item?.HostElement?.oElement is Wall &&
                (item?.HostElement?.oElement).GetLocationCurveCurve() is Arc)
            {
                return true;
            }

            return false;
        }
    }
}
