/*
 * Finds the insertion data for an opening where an MEP element passes through a floor, ceiling or
 * roof. It gets the host datum and the intersection with the host's faces, then builds a plane on
 * the entry face through the entry point. It places the insertion point on that plane and sets the
 * width and height vectors on the host. Each failure writes an exclude category and reason into
 * the returned data instead of throwing.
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
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers.HostObjectInsertionCalculation
{
    public class SimpleFloorCeilingRoofInsertionDataProvider : IInsertionDataProvider, IValueProvider<ElementPair, IOpeningInsertionData>
    {
        private readonly CoBimCoreManager _docH;
        private readonly IValueProvider<ElementPair, IHostDatumInfo> _hostDatumProvider;
        private readonly IValueProvider<Tuple<ElementPair, HostObjectDatumInfo>, IntersectionsResult> _intersectionResultProvider;

        public SimpleFloorCeilingRoofInsertionDataProvider(CoBimCoreManager docH, IValueProvider<ElementPair, IHostDatumInfo> hostDatumProvider, IValueProvider<Tuple<ElementPair, HostObjectDatumInfo>, IntersectionsResult> intersectionResultProvider)
        {
            this._docH = docH;
            _hostDatumProvider = hostDatumProvider;
            _intersectionResultProvider = intersectionResultProvider;
        }

        public IOpeningInsertionData Provide(ElementPair item)
        {
            // Always returns this object; the caller tells success from failure by its
            // InsertionStatus fields.
            IOpeningInsertionData result = new OpeningInsertionData();

            try
            {
                // The cast means any datum that is not a HostObjectDatumInfo is treated the same
                // as a missing one.
                var hostDatum = _hostDatumProvider.Provide(item) as HostObjectDatumInfo;
                if (hostDatum != null)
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
                    // The final argument and ex let a failure return a null plane and hand back
                    // the exception, so it can be classified below.
                    var plane = PlaneUtils.NewPlane(nLine, result.IntersectionPoint, true, ref ex);
                    if (plane != null)
                    {
                        // Exported openings keep their stored point. Other openings take the
                        // midpoint of the entry and opposite points, projected onto the entry
                        // plane. For example, entry (0,0,10) and opposite (0,0,0) give midpoint
                        // (0,0,5), which projects onto the plane z=10 as (0,0,10).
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
                        // The width vector is flattened onto the face. Turning it by a quarter
                        // turn about the face normal gives the height vector, so the two are
                        // perpendicular within the plane before WHProvider adjusts them.
                        result.WVonHost = VectorUtils.GetVectorOnPlane(item.WHV.WidthVector, plane);
                        var rotation = Transform.CreateRotationAtPoint(nLine, Math.PI * 0.5, result.InsertionPoint);
                        result.HVonHost = rotation.OfVector(result.WVonHost);
                        WHProvider.CorrectWHVectorsOnHost(result, item);
                        result.InsertionPointNormal = nLine;

                        result.HostDatum = hostDatum;
                    }
                    else
                    {
                        if (ex != null)
                        {
                            // This HResult or this message text marks a point outside the
                            // modelling bounds, which is reported as OutOfRevitBounds. Any other
                            // plane failure falls through to UnexpectedErrorOccured.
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
                    result.InsertionStatus = ExcludeReason.CouldNotParseHostElementGeometry;
                }
            }
            catch
            {
                // Only the reason is set here, so the category keeps whatever value it had when
                // the exception was thrown.
                result.InsertionStatus = ExcludeReason.UnexpectedErrorOccured;
            }
            return result;
        }

        /// <summary>
        /// The null-conditional chain makes a null pair, host or element return false. The host
        /// matches as a CeilingAndFloor or Floor instance, or by the Ceilings or Roofs category.
        /// </summary>
        public static bool IsSimpleFloorCeilingRoof(ElementPair item)
        {
            return (item?.HostElement?.oElement as CeilingAndFloor != null) ||
                   (item?.HostElement?.oElement as Floor != null) ||
                   item?.HostElement?.oElement?.Category?.Id.IntegerValue == (int)BuiltInCategory.OST_Ceilings ||
                   item?.HostElement?.oElement?.Category?.Id.IntegerValue == (int)BuiltInCategory.OST_Roofs;
        }
    }
}
