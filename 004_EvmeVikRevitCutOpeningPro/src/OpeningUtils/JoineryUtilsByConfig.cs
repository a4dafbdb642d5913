using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.OpeningUtils
{
    /// <summary>
    /// Automatic joining by each pair's own joinery settings: only placed openings whose settings
    /// allow auto-join take part, grouped by their host and their join offset, and each group is
    /// joined by that offset when the join outlines come within it.
    /// </summary>
    public static class JoineryUtilsByConfig
    {
        private static List<List<ElementPair>> GroupByHostAndOffset(List<ElementPair> pairs)
        {
            List<ElementPair> autoJoined = (pairs ?? new List<ElementPair>())
                .Where(x => x?.oElement != null && x.JoinerySettings != null && x.JoinerySettings.AutoJoin && x.HostElement != null)
                .ToList();
            autoJoined.ForEach(JoineryUtils.CalculateElementPairOutlineForJoinery);
            return autoJoined
                .Where(x => x.OpeningOutlineForJoin != null)
                .GroupBy(x => new { x.HostElement.GUID, x.JoinerySettings.IntersectionOffsetTollerance })
                .Select(x => x.ToList())
                .ToList();
        }

        /// <summary>
        /// Joins what can be joined; the new joined pairs.
        /// </summary>
        public static List<ElementPair> AutoJointOpeningsWithGroupingByHost(JoineryType joineryType, CoBimCoreManager docManager, List<ElementPair> pairs)
        {
            List<ElementPair> created = new List<ElementPair>();
            foreach (List<ElementPair> group in GroupByHostAndOffset(pairs))
            {
                JoineryUtils.JoinOpeningsByOffset(docManager, group, group[0].JoinerySettings.IntersectionOffsetTollerance, ref created, joineryType);
            }
            return created;
        }

        /// <summary>
        /// True while some group still holds openings close enough to be joined.
        /// </summary>
        public static bool CheckIfAdditionalJoinLoopIsNeeded(List<ElementPair> pairs)
        {
            return GroupByHostAndOffset(pairs).Any(x => JoineryUtils.CheckIfJoinAvailable(x, x[0].JoinerySettings.IntersectionOffsetTollerance));
        }
    }
}
