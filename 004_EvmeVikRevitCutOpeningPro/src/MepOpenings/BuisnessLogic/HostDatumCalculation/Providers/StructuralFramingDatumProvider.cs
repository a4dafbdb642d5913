/*
 * Gathers the datum of a structural framing host: all its faces with the symbol geometry
 * transform, the beam location curve, and the bounding planes parsed from the element. These are
 * returned as a StructuralColumnDatumInfo, or null on a missing element or any exception. No
 * "HostThickness" entry is stored here.
 */
using EvmeVik.ElementUtils;
using EvmeVik.Geometry;
using EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers;
using EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
using EvmeVik.Geometry.Extensions;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Providers;

public class StructuralFramingDatumProvider : IHostDatumProvider
{
    private CoBimCoreManager _docH;
    private IBeamParserBase _beamBoundingPlanesParser;

    public StructuralFramingDatumProvider(CoBimCoreManager docH)
    {
        _docH = docH;
        // The bounding-plane parser is built once with a null argument and reused for every
        // element.
        _beamBoundingPlanesParser = new BeamParserOnlyBoundigPlanesProvider().Construct(null);
    }

    public IHostDatumInfo Provide(ElementPair item)
    {
        try
        {
            if (item?.HostElement?.oElement is not null)
            {
                // The transform starts as identity and is passed by ref, so GetFacesAll can
                // replace it. Whatever it holds afterwards is stored as SymbolGeometryTransform.
                var tr = Transform.Identity;
                var faces = FaceInfo.GetFacesAll(item.HostElement.oElement, ref tr, false);
                var lc = item.HostElement.oElement.GetLocationCurveForBeam();
                var trLC = tr.Inverse.OfVector(lc.GetVectorOfCurve());

                // Bp is null when the parser returns null.
                var boundingPlanes = _beamBoundingPlanesParser.Parse(item.HostElement.oElement)?.BP;

                var hostObjectDatumInfo = new StructuralColumnDatumInfo()
                {
                    DocInfo = item.HostElement.DocInfo,
                    E = item.HostElement.oElement,
                    Faces = faces,
                    LC = lc,
                    SymbolGeometryTransform = tr,
                    Bp = boundingPlanes
                };
                return hostObjectDatumInfo;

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
