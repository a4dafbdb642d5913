/*
 * Finds where a cutting element's line crosses the interior and exterior sides of a host,
 * intersecting extended curves with surfaces or face planes rather than the host's bounded faces.
 * Provide tries up to three versions of the cutting line in turn and stops at the first one that
 * yields a result: the line placed in the host (for hosts not from a link), the element's own
 * location curve, and that curve passed through the core manager's transform function.
 * FindIndersections tests both the bounded and the unbound curve, using cylindrical surfaces when
 * the datum has them and face planes otherwise.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using System;
using System.Collections.Generic;
using EvmeVik.ElementUtils;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers.HostObjectInsertionCalculation
{
    public class IntersectionResultOnlyByPlanesProvider : IIntersectionResultProvider
    {
        private CoBimCoreManager _coCore;
        
        public IntersectionResultOnlyByPlanesProvider(CoBimCoreManager coCore)
        {
            _coCore = coCore;
        }
        
        public IntersectionsResult Provide(Tuple<ElementPair, HostObjectDatumInfo> item)
        {
            IntersectionsResult result = null;

            // This first try is skipped when the host's DocInfo carries a link instance, and also
            // when there is no in-host line.
            if (item.Item1.CuttingElement.LocationLineInHost != null && item.Item1.HostElement.DocInfo?.LinkDocInst == null)
            {
                result = FindIndersections(item.Item1.CuttingElement.LocationLineInHost.GetGeometryLine(), item.Item2);
            }


            if (result == null)
            {
                var lc = item.Item1.CuttingElement.LC.Clone();

                result = FindIndersections(lc, item.Item2);

                if (result == null)
                {
                    // Last try: the same clone passed through TransformPairLcFunc; a null from
                    // this attempt is returned as is.
                    var lcTransform = _coCore.BimParser.TransformPairLcFunc.Invoke(item.Item1, lc);

                    result = FindIndersections(lcTransform, item.Item2);
                }
            }

            return result;
        }

        private IntersectionsResult FindIndersections(Curve lc, HostObjectDatumInfo hostDatumInfo)
        {
            var result = new IntersectionsResult();

            // Both curves are clones, so MakeUnbound never alters the caller's curve; the unbound
            // copy extends indefinitely in both directions.
            Curve lcBounds = lc.Clone();
            Curve lcUnbound = lcBounds.Clone();
            lcUnbound.MakeUnbound();

            List<Tuple<FaceInfo, List<XYZ>>> iFaces = new List<Tuple<FaceInfo, List<XYZ>>>();
            List<Tuple<FaceInfo, List<XYZ>>> eFaces = new List<Tuple<FaceInfo, List<XYZ>>>();

            List<Tuple<FaceInfo, List<XYZ>>> iFacesUnbound = new List<Tuple<FaceInfo, List<XYZ>>>();
            List<Tuple<FaceInfo, List<XYZ>>> eFacesUnbound = new List<Tuple<FaceInfo, List<XYZ>>>();

            // Cylindrical surfaces are used only when both keys exist, and each FaceInfo borrows
            // the reference of the first face on that side that has one, which may be null.
            if (hostDatumInfo.AdditionalData.ContainsKey("ExteriorCurvePlane") &&
                hostDatumInfo.AdditionalData.ContainsKey("InteriorCurvePlane"))
            {
                CylindricalFace sfExterior = hostDatumInfo.AdditionalData["ExteriorCurvePlane"] as CylindricalFace;
                CylindricalFace sfInterior = hostDatumInfo.AdditionalData["InteriorCurvePlane"] as CylindricalFace;

                FaceInfo cFaceExterior =
                    new FaceInfo(sfExterior, hostDatumInfo.ExteriorFaces.Find(x => x.R != null)?.R, hostDatumInfo.E);
                FaceInfo cFaceInterior =
                    new FaceInfo(sfInterior, hostDatumInfo.InteriorFaces.Find(x => x.R != null)?.R, hostDatumInfo.E);

                iFaces = FaceInfo.FindIntersections(lcBounds, new List<FaceInfo>() { cFaceInterior });
                eFaces = FaceInfo.FindIntersections(lcBounds, new List<FaceInfo>() { cFaceExterior });
                iFacesUnbound = FaceInfo.FindIntersections(lcUnbound, new List<FaceInfo>() { cFaceInterior });
                eFacesUnbound = FaceInfo.FindIntersections(lcUnbound, new List<FaceInfo>() { cFaceExterior });
            }
            else
            {
                iFaces = FaceInfo.FindIntersectionsByFacePlanes(lcBounds, hostDatumInfo.InteriorFaces);
                eFaces = FaceInfo.FindIntersectionsByFacePlanes(lcBounds, hostDatumInfo.ExteriorFaces);
                iFacesUnbound = FaceInfo.FindIntersectionsByFacePlanes(lcUnbound, hostDatumInfo.InteriorFaces, true);
                eFacesUnbound = FaceInfo.FindIntersectionsByFacePlanes(lcUnbound, hostDatumInfo.ExteriorFaces, true);
            }

            // Если не будет найдены точки пересечений у unbound-кривых (при чем как для внешних, так и внутренних плоскостей)
            // Соответственно нет смыла проверять эти варианты далее
            if (iFacesUnbound.Count < 1 && eFacesUnbound.Count < 1)
            {
                return null;
            }

            // The bounded curve decides only FullIntersection, and every point returned below
            // comes from the unbound lists. Example: a pipe that ends inside the wall meets the
            // interior side but not the exterior one, so FullIntersection is false, yet both
            // unbound hits still exist.
            if (iFaces.Count < 1 || eFaces.Count < 1)
            {
                result.FullIntersection = false;
            }

            if (eFacesUnbound.Count > 0)
            {
                result.Layer = LayerType.Exterior;
            }
            else if (iFacesUnbound.Count > 0)
            {
                result.Layer = LayerType.Interior;
            }

            // Both unbound sides must hit to continue, so past this check Layer has been set to
            // Exterior and the exterior hit becomes Intersection.
            if (iFacesUnbound.Count < 1 || eFacesUnbound.Count < 1)
            {
                return null;
            }

            // Only the first point of the first face hit on each side is used.
            result.Intersection = result.Layer == LayerType.Exterior ? eFacesUnbound[0].Item2[0] : iFacesUnbound[0].Item2[0];
            result.IntersectionOposite = result.Layer == LayerType.Exterior ? iFacesUnbound[0].Item2[0] : eFacesUnbound[0].Item2[0];

            result.IntersectionFace = result.Layer == LayerType.Exterior ? eFacesUnbound[0].Item1 : iFacesUnbound[0].Item1;
            result.IntersectionOpositeFace = result.Layer == LayerType.Exterior ? iFacesUnbound[0].Item1 : eFacesUnbound[0].Item1;

            return result;
        }
    }
}
