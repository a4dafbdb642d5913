/*
 * Collects the datum of a simple wall host from its interior and exterior layer faces, frame
 * vectors, location curve and thickness. The result is a HostObjectDatumInfo, or null when the
 * data cannot be gathered.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementUtils;
using EvmeVik.Geometry;
using EvmeVik.GeometryAnalyzer.GeometryParsers.WallParsers;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.GeometryAnalyzer.Providers.FrameVectorsProviders;
using EvmeVik.GeometryAnalyzer.ValueObjects;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers.HostObjectInsertionCalculation;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Providers;

public class SimpleWallDatumProvider : IHostDatumProvider
{
    private CoBimCoreManager _docH;
    private IValueProvider<Element, FrameVectorBase> _hostVectorsProvider;

    public SimpleWallDatumProvider(CoBimCoreManager docH)
    {
        _docH = docH;
        // The frame-vectors provider chain is built once per instance and reused for every call to
        // Provide.
        _hostVectorsProvider = new HostObjectFrameVectorsProviderChainedFactory().Construct();
    }

    public IHostDatumInfo Provide(ElementPair item)
    {
        // Any exception while reading geometry is swallowed, and the method falls through to
        // return null. The calling chain link then returns null for the pair.
        try
        {
            if (item?.HostElement?.oElement is not null)
            {
                // The element is cast to HostObject. A non-HostObject becomes null here, and what
                // happens next depends on FaceInfo.
                var interiorFaces = FaceInfo.GetFacesInfo((item?.HostElement?.oElement) as HostObject, LayerType.Wall_Interior);
                var exteriorFaces = FaceInfo.GetFacesInfo((item?.HostElement?.oElement) as HostObject, LayerType.Wall_Exterior);

                // Both face sets must be non-empty. A wall that has only one of them gets no datum
                // and returns null.
                if (!CollectionUtils.IsNullOrEmptyIList(interiorFaces) && !CollectionUtils.IsNullOrEmptyIList(exteriorFaces))
                {
                    IHostDatumInfo hostObjectDatumInfo = new HostObjectDatumInfo()
                    {
                        DocInfo = item.HostElement.DocInfo,
                        E = item.HostElement.oElement,
                        Vectors = _hostVectorsProvider.Provide(item.HostElement.oElement),
                        InteriorFaces = interiorFaces,
                        ExteriorFaces = exteriorFaces,
                        LC = item.HostElement.oElement.GetLocationCurveCurve(),
                    };
                    // The thickness is stored under "HostThickness". HostThicknessDepthProvider
                    // and ForStructuralInWallIfNotFullDepthProvider read it back through
                    // InsertionData.HostDatum.AdditionalData.
                    hostObjectDatumInfo.AdditionalData["HostThickness"] = item.HostElement.oElement.GetHostThickness();
                    return hostObjectDatumInfo;
                }
            }
        }
        catch
        {
        }
        return null;
    }

    public void ClearCache()
    {
        
    }

    public void RemoveItem(string guid)
    {
        
    }
}
