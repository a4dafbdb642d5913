/*
 * Builds datum info for a layered host object from its two finish layers. Finish2 faces are stored
 * as InteriorFaces and Finish1 faces as ExteriorFaces, together with frame vectors and host
 * thickness. No location curve or extra curves are set, so LC stays null and bounding planes come
 * only from Faces and Vectors when Bp is read. Exceptions and a missing layer produce null.
 */
#region Namespaces

using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.GeometryAnalyzer.ValueObjects;
using EvmeVik.GeometryAnalyzer.Providers.FrameVectorsProviders;
using EvmeVik.ElementUtils;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.Utilities;
#endregion
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Providers
{
  public class SimpleFloorCeilingRoofDatumProvider :
    IHostDatumProvider
  {
    private CoBimCoreManager _docH;

    private IValueProvider<Element, FrameVectorBase>
      _hostVectorsProvider;

    public SimpleFloorCeilingRoofDatumProvider(
      CoBimCoreManager docH)
    {
      _docH = docH;
      // Constructed once and reused for every Provide call.
      _hostVectorsProvider =
        new HostObjectFrameVectorsProviderChainedFactory()
        .Construct();
    }

    public IHostDatumInfo Provide(
      ElementPair item)
    {
      try
      {
        if (item?.HostElement?.oElement != null)
        {
          var facesUp =
            FaceInfo.GetFacesInfo(
              item?.HostElement?.oElement as HostObject,
              LayerType.Finish2);
          var facesDo =
            FaceInfo.GetFacesInfo(
              item?.HostElement?.oElement as HostObject,
              LayerType.Finish1);

          // Both finish-layer face lists must be non-empty; otherwise null is returned.
          if (!CollectionUtils.IsNullOrEmptyIList(facesUp) &&
            !CollectionUtils.IsNullOrEmptyIList(facesDo))
          {
            var datumInfoObj = new HostObjectDatumInfo()
            {
              DocInfo = item.HostElement.DocInfo,
              E = item.HostElement.oElement,
              Vectors = 
                _hostVectorsProvider.Provide(
                  item.HostElement.oElement),
              InteriorFaces = facesUp,
              ExteriorFaces = facesDo
            };
            datumInfoObj.AdditionalData["HostThickness"] =
              HostObjectUtilities.GetHostThickness(
                item.HostElement.oElement);
            return datumInfoObj;
          }
        }
      }
      catch
      {
      }
      return null;
    }
    #region Cache
    /// <summary>
    /// Nothing is cached here, so both members do nothing.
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
