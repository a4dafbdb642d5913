/*
 * Finds where a cutting element's curve enters and leaves a host, loosening the geometry step by
 * step until both interior and exterior sides have a hit. FindIntersections tests the bounded
 * curve against the real faces, then against cylinders or extended planar faces. Only when both
 * sides still miss does it use the unbound curve against face planes, dropping hits outside the
 * host's bounding planes. The side found first fixes Layer, a missing side is filled from the
 * unbound curve, and partial crossings face an angle check and may get a nearest edge point; null
 * means no usable crossing.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementUtils;
using EvmeVik.Geometry;
using EvmeVik.Geometry.Extensions;
using EvmeVik.GeometryAnalyzer.ExtensionMethods;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.Utilities;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers.HostObjectInsertionCalculation
{
    public class IntersectionResultProvider : IIntersectionResultProvider
    {
        private CoBimCoreManager _coCore;
        
        public IntersectionResultProvider(CoBimCoreManager coCore)
        {
            _coCore = coCore;
        }
        
        public IntersectionsResult Provide(Tuple<ElementPair, HostObjectDatumInfo> item)
        {
            IntersectionsResult result = null;

            // The in-host line is tried only for joined pairs; failing that, a clone of the
            // cutting element's own location curve is tried, with no transformed retry.
            if (item.Item1.IsJoined && item.Item1.CuttingElement.LocationLineInHost != null)
            {
                result = FindIntersections(item.Item1.CuttingElement.LocationLineInHost.GetGeometryLine(), item.Item2);
            }

            if (result == null)
            {
                result = FindIntersections(item.Item1.CuttingElement.LC.Clone(), item.Item2);
            }

            return result;
        }

        /// <summary>
        /// onlyByPlanes skips the first attempt against the real faces and starts from the cylinder
        /// or extended-face search.
        /// </summary>
        public static IntersectionsResult FindIntersections(Curve lc, HostObjectDatumInfo hostDatumInfo, bool onlyByPlanes = false)
        {
            var result = new IntersectionsResult();
            
            // Clones are used so that MakeUnbound leaves the caller's curve untouched.
            Curve lcBounds = lc.Clone();
            Curve lcUnbound = lcBounds.Clone();
            lcUnbound.MakeUnbound();

            List<Tuple<FaceInfo, List<XYZ>>> iFaces = new List<Tuple<FaceInfo, List<XYZ>>>();
            List<Tuple<FaceInfo, List<XYZ>>> eFaces = new List<Tuple<FaceInfo, List<XYZ>>>();

            if (!onlyByPlanes)
            {
                // Попытка 1. Найти по геометрии
                iFaces = FaceInfo.FindIntersections(lcBounds, hostDatumInfo.InteriorFaces);
                eFaces = FaceInfo.FindIntersections(lcBounds, hostDatumInfo.ExteriorFaces);
            }


            // Попытка 2. Найти по плоскостям 
            if (iFaces.Count < 1 || eFaces.Count < 1)
            {
                // Два варианта нахождения пересечения
                
                if (iFaces.Count < 1)
                {
                    // Вариант 1. Искать пересечения с цилиндрическими плоскостями
                    if (hostDatumInfo.AdditionalData.ContainsKey("InteriorCurvePlane"))
                    {
                        // A cylindrical surface stored in the datum takes precedence over the
                        // individual interior faces, and its own Reference is used.
                        CylindricalFace sfInterior = hostDatumInfo.AdditionalData["InteriorCurvePlane"] as CylindricalFace;

                        FaceInfo iFaceCurve =
                            new FaceInfo(sfInterior, ((Face)sfInterior).Reference, hostDatumInfo.E);

                        iFaces = FaceInfo.FindIntersections(lcBounds, new List<FaceInfo>() { iFaceCurve });
                    } // Вариант 2. Сделать панельки расширенных плоскостей - и искать через них
                    else
                    {
                        foreach (var f in hostDatumInfo.InteriorFaces)
                        {
                            // Non-planar faces give null here and are skipped. Each planar face is
                            // replaced by the extended face built from its plane vectors, keeping
                            // the original reference, and the hits from every face are collected.
                            PlanarFace planarFace = (f.F as PlanarFace);
                            Face pFaceTwoSided = planarFace?.GetBoundingPlanarFaceByFacePlaneVectors();

                            if (pFaceTwoSided != null)
                            {
                                List<Tuple<FaceInfo, List<XYZ>>> intersections =
                                    FaceInfo.FindIntersections(
                                        lcBounds,
                                        new List<FaceInfo>()
                                        {
                                            new FaceInfo(pFaceTwoSided, f.R, hostDatumInfo.E, Transform.Identity)
                                        });

                                if (!intersections.IsNullOrEmptyIList())
                                {
                                    iFaces.AddRange(intersections);
                                }
                            }
                        }
                    }
                }


                // The exterior side uses the same two options. The two sides are searched
                // independently, so one may come from real faces and the other from a cylinder or
                // an extended face.
                if (eFaces.Count < 1)
                {
                    if (hostDatumInfo.AdditionalData.ContainsKey("ExteriorCurvePlane"))
                    {
                        CylindricalFace sfInterior = hostDatumInfo.AdditionalData["ExteriorCurvePlane"] as CylindricalFace;

                        FaceInfo eFaceCurve =
                            new FaceInfo(sfInterior, ((Face)sfInterior).Reference, hostDatumInfo.E);

                        eFaces = FaceInfo.FindIntersections(lcBounds, new List<FaceInfo>() { eFaceCurve });
                    } 
                    else
                    {
                        foreach (var f in hostDatumInfo.ExteriorFaces)
                        {
                            PlanarFace planarFace = (f.F as PlanarFace);
                            Face pFaceTwoSided = planarFace?.GetBoundingPlanarFaceByFacePlaneVectors();

                            if (pFaceTwoSided != null)
                            {
                                List<Tuple<FaceInfo, List<XYZ>>> intersections =
                                    FaceInfo.FindIntersections(
                                        lcBounds,
                                        new List<FaceInfo>()
                                        {
                                            new FaceInfo(pFaceTwoSided, f.R, hostDatumInfo.E, Transform.Identity)
                                        });

                                if (!intersections.IsNullOrEmptyIList())
                                {
                                    eFaces.AddRange(intersections);
                                }
                            }
                        }
                    }
                }
            }


            // FullIntersection is cleared whenever the bounded curve reached neither side, or only
            // one, through all the searches above; later steps may still fill the missing side
            // from the unbound curve.
            if (iFaces.Count < 1 || eFaces.Count < 1)
            {
                result.FullIntersection = false;
            }

            // Only when the bounded curve hit neither side is the unbound curve tried for both
            // sides at once.
            if (iFaces.Count < 1 && eFaces.Count < 1)
            {
                // Найти пересечения на плоскости - по плоскостями граней

                if (hostDatumInfo.AdditionalData.ContainsKey("ExteriorCurvePlane") &&
                    hostDatumInfo.AdditionalData.ContainsKey("InteriorCurvePlane"))
                {
                    CylindricalFace sfExterior = hostDatumInfo.AdditionalData["ExteriorCurvePlane"] as CylindricalFace;
                    CylindricalFace sfInterior = hostDatumInfo.AdditionalData["InteriorCurvePlane"] as CylindricalFace;

                    FaceInfo cFaceExterior =
                        new FaceInfo(sfExterior, hostDatumInfo.ExteriorFaces.Find(x => x.R != null)?.R, hostDatumInfo.E);
                    FaceInfo cFaceInterior =
                        new FaceInfo(sfInterior, hostDatumInfo.InteriorFaces.Find(x => x.R != null)?.R, hostDatumInfo.E);

                    eFaces = FaceInfo.FindIntersections(lcUnbound, new List<FaceInfo>() { cFaceExterior });
                    iFaces = FaceInfo.FindIntersections(lcUnbound, new List<FaceInfo>() { cFaceInterior });
                }
                else
                {
                    iFaces = FaceInfo.FindIntersectionsByFacePlanes(lcUnbound, hostDatumInfo.InteriorFaces, true);
                    eFaces = FaceInfo.FindIntersectionsByFacePlanes(lcUnbound, hostDatumInfo.ExteriorFaces, true);


                    if (iFaces.Count > 0 && eFaces.Count > 0)
                    {
                        // With hits on both planes, the result is dropped only when both first
                        // points fall outside the host's bounding planes at tolerance 0.017; one
                        // point inside is enough to continue. A null bPlanes skips the check, and
                        // the cylinder branch has no such check.
                        var bPlanes = hostDatumInfo.GetBoundingPlanes();

                        if (bPlanes != null
                            && !bPlanes.IsPointInside(eFaces[0].Item2[0],
                            true, 0.017)
                            && !bPlanes.IsPointInside(iFaces[0].Item2[0],
                              true, 0.017)
                            )
                        {
                            return null;
                        }
                    }
                }
            }

            if (iFaces.Count < 1 && eFaces.Count < 1) // Ни гранями ни по плоскостям не нашлись отверстия - скипаем
            {
                return null;
            }


            // Layer is decided before the missing side is filled: Exterior when exterior hits
            // exist, otherwise Interior.
            if (eFaces.Count > 0)
            {
                result.Layer = LayerType.Exterior;
            }
            else if (iFaces.Count > 0)
            {
                result.Layer = LayerType.Interior;
            }

            // A side still empty is filled from the unbound curve, using the cylinder first and
            // face planes otherwise. Example: a pipe stopping inside the wall crosses only the
            // interior face, so Layer stays Interior, the exterior point comes from extending the
            // pipe, and Intersection is the interior point.
            if (eFaces.Count < 1)
            {
                if (hostDatumInfo.AdditionalData.ContainsKey("ExteriorCurvePlane"))
                {
                    CylindricalFace sfInterior = hostDatumInfo.AdditionalData["ExteriorCurvePlane"] as CylindricalFace;

                    FaceInfo eFaceCurve =
                        new FaceInfo(sfInterior, ((Face)sfInterior).Reference, hostDatumInfo.E);

                    eFaces = FaceInfo.FindIntersections(lcUnbound, new List<FaceInfo>() { eFaceCurve });
                }
                else
                {
                    eFaces = FaceInfo.FindIntersectionsByFacePlanes(lcUnbound, hostDatumInfo.ExteriorFaces, true);
                }
            }

            if (iFaces.Count < 1)
            {
                if (hostDatumInfo.AdditionalData.ContainsKey("InteriorCurvePlane"))
                {
                    CylindricalFace sfInterior = hostDatumInfo.AdditionalData["InteriorCurvePlane"] as CylindricalFace;

                    FaceInfo iFaceCurve =
                        new FaceInfo(sfInterior, ((Face)sfInterior).Reference, hostDatumInfo.E);

                    iFaces = FaceInfo.FindIntersections(lcUnbound, new List<FaceInfo>() { iFaceCurve });
                }
                else
                {
                    iFaces = FaceInfo.FindIntersectionsByFacePlanes(lcUnbound, hostDatumInfo.InteriorFaces, true);
                }
            }

            if (iFaces.Count < 1 || eFaces.Count < 1) // оставить, чтобы не было исключения при обращении к пересечениям
            {
                return null;
            }

            // Intersection and IntersectionFace belong to the Layer side and the Oposite fields to
            // the other side, each taken from the first point of the first face hit.
            result.Intersection = result.Layer == LayerType.Exterior ? eFaces[0].Item2[0] : iFaces[0].Item2[0];
            result.IntersectionOposite = result.Layer == LayerType.Exterior ? iFaces[0].Item2[0] : eFaces[0].Item2[0];

            result.IntersectionFace = result.Layer == LayerType.Exterior ? eFaces[0].Item1 : iFaces[0].Item1;
            result.IntersectionOpositeFace = result.Layer == LayerType.Exterior ? iFaces[0].Item1 : eFaces[0].Item1;

            
            // Partial crossings must meet the host at an allowed angle, and for an arc host the
            // face normal is replaced by the radial normal at the intersection. A failing angle
            // returns null, but an exception in this check is swallowed and the result is kept.
            try
            {
                if (!result.FullIntersection)
                {
                    XYZ n = result.IntersectionFace.N;
                    if (hostDatumInfo.LC is Arc)
                    {
                        // для дуговой стены нормаль берется от центра дуги в точке пересечения
                        n = CurveUtils.GetArcNormalFromCenterInPointOnArc(hostDatumInfo.LC as Arc, result.Intersection);
                    }

                    double minAngle = AngleUtils.GetMinAngle(lc.Direction(), n);
                    if (!GlobalParametersOpenings.IsValidAngleBetweenIntersectingHostAndCuttingElement(minAngle))
                    {
                        return null;
                    }
                }
            }
            catch (Exception e)
            {
            }

            
            // When a partial intersection lies more than 0.0001 off its face,
            // IntersectionNearestPoint is set to the closest of the points taken from all the
            // face's edge curves, and the arc-wall provider passes it on as InsertionPointNearest.
            // Errors in this step are ignored.
            try
            {
                // дополнительно находим ближайшую точку на ребрах грани
                if (!result.FullIntersection && !PointUtils.IsPointOnFace(result.IntersectionFace.F, result.Intersection, 0.0001))
                {
                    List<XYZ> linesBound =
                    CurveUtils.GetAllPointsOfCurves(result.IntersectionFace.EdgesAllAsCurves, true); 
                    
                    if (!linesBound.IsNullOrEmptyIList())
                    {
                        result.IntersectionNearestPoint = PointUtils.GetNearestPoint(result.Intersection, linesBound);
                    }
                }
            }
            catch (Exception e)
            {
            }

            return result;
        }
    }
}
