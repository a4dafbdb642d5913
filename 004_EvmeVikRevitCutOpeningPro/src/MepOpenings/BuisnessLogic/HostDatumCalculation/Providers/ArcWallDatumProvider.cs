/*
 * Builds datum info for a curved wall. It collects interior and exterior layer faces, frame
 * vectors, a copy of the location curve and the host thickness. AdditionalData receives the
 * interior and exterior location curves, their cylindrical faces, and cylindrical faces on arcs
 * stretched almost to full circles. After assembly, interior and exterior data are swapped where
 * needed so that exterior is the side farther from the arc center, and any failure yields null.
 */
#region Namespaces

using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.GeometryAnalyzer.ValueObjects;
using EvmeVik.GeometryAnalyzer.Providers.FrameVectorsProviders;
using EvmeVik.Geometry;
using EvmeVik.ElementUtils;
using ElementUtils = EvmeVik.ElementUtils.ElementUtils;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.Utilities;
#endregion
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Providers
{
  public class ArcWallDatumProvider :
    IHostDatumProvider
  {
    private CoBimCoreManager _docH;

    private IValueProvider<Element, FrameVectorBase>
      _hostVectorsProvider;

    public ArcWallDatumProvider(
      CoBimCoreManager docH)
    {
      _docH = docH;
      // Built once here and reused for every element passed to Provide.
      _hostVectorsProvider =
        new HostObjectFrameVectorsProviderChainedFactory()
        .Construct();
    }

    public IHostDatumInfo Provide(ElementPair item)
    {
      try
      {
        if (item?.HostElement?.oElement != null)
        {
          var interiorFaceInfos = FaceInfo
            .GetFacesInfo(item?.HostElement?.oElement as HostObject,
              LayerType.Interior);
          var exteriorFaceInfos = FaceInfo
            .GetFacesInfo(item?.HostElement?.oElement as HostObject,
              LayerType.Exterior);

          // Both layer face lists are required; an element lacking either side gets null.
          if (!CollectionUtils.IsNullOrEmptyIList(interiorFaceInfos) &&
            !CollectionUtils.IsNullOrEmptyIList(exteriorFaceInfos))
          {
            Curve curve =
              LocationUtils
              .GetLocationCurveCurveAsCopy(item.HostElement.oElement);

            HostObjectDatumInfo datumInfoObj =
              new HostObjectDatumInfo()
              {
                DocInfo = item.HostElement.DocInfo,
                E = item.HostElement.oElement,
                Vectors = _hostVectorsProvider
                  .Provide(item.HostElement.oElement),
                InteriorFaces = interiorFaceInfos,
                ExteriorFaces = exteriorFaceInfos,
                LC = curve
              };
            datumInfoObj.AdditionalData["HostThickness"] =
              HostObjectUtilities.GetHostThickness(
                item.HostElement.oElement);
            var curveExterior =
              WallUtilities.GetWallExteriorLocationCurve(
                item?.HostElement?.oElement as Wall);
            var curveInterior =
              WallUtilities.GetWallInteriorLocationCurve(
                item?.HostElement?.oElement as Wall);
            // These keys are read back and rewritten by
            // SwapInteriorWithExteriorAndMakeExteriorOuter, which expects Curve values and, for
            // the plane keys, CylindricalFace values under them.
            datumInfoObj.AdditionalData["ExteriorCurve"] = curveExterior;
            datumInfoObj.AdditionalData["InteriorCurve"] = curveInterior;
            datumInfoObj.AdditionalData["ExteriorCurvePlane"] =
              WallUtilities.GetWallExteriorCylindricalFacePlane(
                item?.HostElement?.oElement as Wall);
            datumInfoObj.AdditionalData["InteriorCurvePlane"] =
              WallUtilities.GetWallInteriorCylindricalFacePlane(
                item?.HostElement?.oElement as Wall);

            // This clone only measures the full-circle length after MakeUnbound; the arc that is
            // actually used is rebuilt from a fresh clone below.
            Curve cloneCurveExterior =
              curveExterior.Clone();
            Curve cloneCurveInterior =
              curveInterior.Clone();
            //extend arc almost to a full circle to make face search fail safe
            cloneCurveExterior.MakeUnbound();
            // The extension reaches the full circumference minus 0.002 and is split equally
            // between both ends. Example: radius 10 gives a circle of about 62.832 and a
            // half-circle arc of about 31.416; the difference minus 0.002 is 31.414, so each end
            // grows by 15.707 and the arc stops about 0.002 short of closing.
            double cxDiff =
              ((cloneCurveExterior.ApproximateLength) -
              (curveExterior.ApproximateLength)) - 0.002;
            // The as Arc cast leaves null if the lengthened curve is not an Arc.
            cloneCurveExterior =
              CurveUtils
              .LenthenCurveArc(
                curveExterior.Clone(), cxDiff / 2, cxDiff / 2)
              as Arc;

            // Same extension for the interior curve.
            cloneCurveInterior.MakeUnbound();
            double ixDiff =
              ((cloneCurveInterior.ApproximateLength) -
              (curveInterior.ApproximateLength)) - 0.002;
            cloneCurveInterior =
              CurveUtils
              .LenthenCurveArc(
                curveInterior.Clone(), ixDiff / 2, ixDiff / 2)
              as Arc;

            datumInfoObj.AdditionalData["ExteriorCurvePlaneNearlyUnbound"] =
              HostObjectUtilities
              .GetCylindricalFaceOnArc(cloneCurveExterior as Arc);
            datumInfoObj.AdditionalData["InteriorCurvePlaneNearlyUnbound"] =
              HostObjectUtilities
              .GetCylindricalFaceOnArc(cloneCurveInterior as Arc);

            // Must run after all AdditionalData keys are set, because the swap reads and rewrites
            // them.
            SwapInteriorWithExteriorAndMakeExteriorOuter(datumInfoObj);

            return datumInfoObj;
          }
        }
      }
      catch
      {
      }
      return null;
    }

    /// <summary>
    /// Orients the sides by distance from the arc center. A line from the center through the
    /// midpoint of the location curve is intersected with both side curves, and if the interior hit
    /// lies farther out than the exterior hit, the curves, face lists, cylindrical faces and nearly
    /// unbound faces are all swapped so that exterior is the outer side. If the location curve is
    /// not an Arc or a lookup throws, the exception is swallowed and nothing is swapped.
    /// </summary>
    private void SwapInteriorWithExteriorAndMakeExteriorOuter(
      HostObjectDatumInfo hostDatumInfo)
    {
      try
      {
        var arc = hostDatumInfo.LC as Arc;
        var center = arc.Center;

        var middlePointOfCurve =
          CurveUtils.GetMiddlePointOfCurve(hostDatumInfo.LC);

        Line middleLine =
          Line.CreateUnbound(
            center, VectorUtils.GetVector(center, middlePointOfCurve));

        var exteriorCurve =
          hostDatumInfo.AdditionalData["ExteriorCurve"] as Curve;
        var interiorCurve =
          hostDatumInfo.AdditionalData["InteriorCurve"] as Curve;
        var exteriorIntersectionPoint =
          IntersectionUtils
          .GetCurvesIntersectionPoint(exteriorCurve, middleLine, null);
        var interiorIntersectionPoint =
          IntersectionUtils
          .GetCurvesIntersectionPoint(interiorCurve, middleLine, null);

        // If either intersection is missing, the data is left as built.
        if (exteriorIntersectionPoint != null && 
          interiorIntersectionPoint != null &&
          interiorIntersectionPoint.DistanceTo(center) >
          exteriorIntersectionPoint.DistanceTo(center))
        {// swap interior and exterior and their faces too
          EvmeVik.Utilities.GenericUtils.SwapUtills
            .Swap(ref exteriorCurve, ref interiorCurve);
          hostDatumInfo.AdditionalData["ExteriorCurve"] = exteriorCurve;
          hostDatumInfo.AdditionalData["InteriorCurve"] = interiorCurve;

          // Swapping the local references alone would not change the object, so the swapped lists
          // are written back through the properties.
          var exteriorFaces = hostDatumInfo.ExteriorFaces;
          var interiorFaces = hostDatumInfo.InteriorFaces;
          EvmeVik.Utilities.GenericUtils.SwapUtills
            .Swap(ref exteriorFaces, ref interiorFaces);
          hostDatumInfo.ExteriorFaces = exteriorFaces;
          hostDatumInfo.InteriorFaces = interiorFaces;

          // The nearly unbound faces are swapped together with the cylindrical faces below.
          var exteriorPlane =
            hostDatumInfo.AdditionalData["ExteriorCurvePlane"]
            as CylindricalFace;
          var interiorPlane =
            hostDatumInfo.AdditionalData["InteriorCurvePlane"]
            as CylindricalFace;

          EvmeVik.Utilities.GenericUtils.SwapUtills
            .Swap(ref exteriorPlane, ref interiorPlane);
          hostDatumInfo.AdditionalData["ExteriorCurvePlane"] = exteriorPlane;
          hostDatumInfo.AdditionalData["InteriorCurvePlane"] = interiorPlane;

          // Swapped as untyped values, so whatever is stored, null included, moves across
          // unchanged.
          var exteriorNearlyUnbound =
            hostDatumInfo.AdditionalData["ExteriorCurvePlaneNearlyUnbound"];
          var interiorNearlyUnbound =
            hostDatumInfo.AdditionalData["InteriorCurvePlaneNearlyUnbound"];
          hostDatumInfo.AdditionalData["ExteriorCurvePlaneNearlyUnbound"] =
            interiorNearlyUnbound;
          hostDatumInfo.AdditionalData["InteriorCurvePlaneNearlyUnbound"] =
            exteriorNearlyUnbound;
        }
      }
      catch
      {
      }
    }

    #region Cache
    /// <summary>
    /// This provider holds no cache, so both members do nothing.
    /// </summary>
    public void ClearCache()
    {
    }

    public void RemoveItem(string guid)
    {
    }
    #endregion
  }
}
