using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Grouping;

/// <summary>
/// Groups openings by their host: openings in the same host are joined into one. A host with a
/// single opening gives no group, as there is nothing to join.
/// </summary>
public class OpeningGroupingByHostProvider : IOpeningsGrouper
{
    public List<List<ElementPair>> Provide(List<ElementPair> item)
    {
        return item
            .Where(x => x.HostElement != null)
            .GroupBy(x => x.HostElement.GUID)
            .Select(x => x.ToList())
            .Where(x => x.Count > 1)
            .ToList();
    }
}
