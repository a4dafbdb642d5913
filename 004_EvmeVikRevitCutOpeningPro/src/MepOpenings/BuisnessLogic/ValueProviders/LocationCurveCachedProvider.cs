/*
 * Caches location curves per cutting element and uses a LocationCurveProvider for misses.
 * ElementPairAndCuttingElement is the request object and carries a pair with either one cutting
 * element or a list of them.
 */
using System.Collections.Generic;
using EvmeVik.Common.ValueProviders.Interfaces;
using Autodesk.Revit.DB;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers;

/// <summary>
/// Each constructor sets only one of Ce or CuttingElements, so the other stays null.
/// </summary>
public class ElementPairAndCuttingElement
{
    public ElementPair Pair { get; private set; }
    public CuttingElement Ce { get; private set; }
    public List<CuttingElement> CuttingElements { get; private set; }

    public ElementPairAndCuttingElement(ElementPair pair, CuttingElement ce)
    {
        Pair = pair;
        Ce = ce;
    }

    public ElementPairAndCuttingElement(ElementPair pair, List<CuttingElement> cuttingElements)
    {
        Pair = pair;
        CuttingElements = cuttingElements;
    }
}

public class LocationCurveCachedProvider : ILocationCurveProvider
{
    private ILocationCurveProvider _provider;
    /// <summary>
    /// Keyed by the cutting element's UniqueGuidByLinkInstance. An entry may hold null when the
    /// inner provider returned null.
    /// </summary>
    private Dictionary<string, Curve> _cached = new Dictionary<string, Curve>();
    public LocationCurveCachedProvider(CoBimCoreManager coCore)
    {
        _provider = new LocationCurveProvider(coCore);
    }

    public Curve Provide(ElementPairAndCuttingElement item)
    {
        // Item.Ce is dereferenced here, so items built with the list constructor can't be used. A
        // cached null counts as a miss, so elements without a curve are queried again on every
        // call.
        if (_cached.ContainsKey(item.Ce.UniqueGuidByLinkInstance) && _cached[item.Ce.UniqueGuidByLinkInstance] != null)
        {
            return _cached[item.Ce.UniqueGuidByLinkInstance];
        }
        else
        {
            var result = _provider?.Provide(item);
            _cached[item.Ce.UniqueGuidByLinkInstance] = result;
            return result;
        }
    }
}
