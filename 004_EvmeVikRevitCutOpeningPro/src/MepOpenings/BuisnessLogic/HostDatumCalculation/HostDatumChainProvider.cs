/*
 * One link of a chain of responsibility for host datum. If its predicate accepts the pair, the
 * link's ValueProvider answers; otherwise the pair is passed to the next link.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
using System;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation;

public class HostDatumChainProvider : IHostDatumProvider
{
    public Func<ElementPair, bool> Predicate { get; set; }

    public IHostDatumProvider ValueProvider { get; set; }
    public IHostDatumProvider? NextValueProvider { get; set; }

    public IHostDatumInfo? Provide(ElementPair item)
    {
        // A null Predicate counts as no match. A matching link returns whatever ValueProvider
        // gives, even null, without trying the next link.
        if (Predicate != null && Predicate(item))
        {
            return ValueProvider.Provide(item);
        }
        else if (NextValueProvider != null)
        {
            return NextValueProvider.Provide(item);
        }
        // This is reached only when the predicate failed and there is no next link.
        return null;
    }

    public void ClearCache()
    {
        
    }

    public void RemoveItem(string guid)
    {
        
    }
}
