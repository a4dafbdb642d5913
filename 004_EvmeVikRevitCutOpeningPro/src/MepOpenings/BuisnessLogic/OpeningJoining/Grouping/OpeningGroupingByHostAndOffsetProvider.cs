using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Grouping;

/// <summary>
/// Groups openings by their host and cut offset: only openings in the same host with the same
/// offset are joined into one. A group of a single opening is dropped.
/// </summary>
public class OpeningGroupingByHostAndOffsetProvider : IOpeningsGrouper
{
    public List<List<ElementPair>> Provide(List<ElementPair> item)
    {
        return item
            .Where(x => x.HostElement != null)
            .GroupBy(x => new { x.HostElement.GUID, x.CutOffset })
            .Select(x => x.ToList())
            .Where(x => x.Count > 1)
            .ToList();
    }
}
