using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.OpeningUtils
{
    /// <summary>
    /// Joins openings as each pair's joinery settings (taken from the configuration) ask: the
    /// pairs set to auto-join, host by host, when their join outlines come within the join offset.
    /// </summary>
    public static class JoineryUtilsByConfig
    {
        /// <summary>The joined openings made; empty when no host has openings to join.</summary>
        public static List<ElementPair> AutoJointOpeningsWithGroupingByHost(JoineryType joineryType, CoBimCoreManager docManager, List<ElementPair> pairs)
        {
            var createdOpenings = new List<ElementPair>();
            foreach (List<ElementPair> hostGroup in GroupAutoJoinedByHost(pairs))
            {
                JoineryUtils.JoinOpeningsByOffset(docManager, hostGroup, JoinOffset(hostGroup), ref createdOpenings, joineryType);
            }
            return createdOpenings;
        }

        /// <summary>True while some host still has auto-joined openings close enough to join.</summary>
        public static bool CheckIfAdditionalJoinLoopIsNeeded(List<ElementPair> pairs)
        {
            return GroupAutoJoinedByHost(pairs).Any(x => JoineryUtils.CheckIfJoinAvailable(x, JoinOffset(x)));
        }

        private static List<List<ElementPair>> GroupAutoJoinedByHost(List<ElementPair> pairs)
        {
            List<ElementPair> autoJoined = (pairs ?? new List<ElementPair>())
                .Where(x => x?.oElement != null && x.JoinerySettings != null && x.JoinerySettings.AutoJoin)
                .ToList();
            autoJoined.ForEach(JoineryUtils.CalculateElementPairOutlineForJoinery);
            return autoJoined
                .Where(x => x.OpeningOutlineForJoin != null)
                .GroupBy(x => x.HostElement?.GUID)
                .Where(x => x.Count() > 1)
                .Select(x => x.ToList())
                .ToList();
        }

        private static double JoinOffset(List<ElementPair> hostGroup)
        {
            return hostGroup.Max(x => x.JoinerySettings.IntersectionOffsetTollerance);
        }
    }
}
