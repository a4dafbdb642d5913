/*
 * Merges groups of MEP openings into single joined openings. ProcessPairs asks the grouper to
 * split the incoming pairs into groups, and JoinPairs handles each group in turn. For each group,
 * FindAdditionalInsideOpenings first adds other openings on the same host that lie inside the
 * group's pre-join outline, and then the joiner builds one new pair. The members of every joined
 * group are removed from the caller's allPairs list, so a later group cannot pick up an opening
 * that has already been absorbed.
 */
using EvmeVik.Revit.CutOpeningPro;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Chain;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Grouping;
using EvmeVik.Revit.CutOpeningPro.Models.BimEntity;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.OpeningUtils;
using EvmeVik.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Join
{
    public class OpeningJoinProcessor : IOpeningProcessor
    {
        private CoBimCoreManager _docH;
        private IOpeningsGrouper _openingsGrouper;
        private InsertionData.OpeningBoundary.PreJoinOutlineSearch.IPreJoinOutlineProvider _preJoinOutlineFactory;
        private IOpeningsJoiner _openingsJoiner;

        public OpeningJoinProcessor(CoBimCoreManager docH, IOpeningsGrouper openingsGrouper,InsertionData.OpeningBoundary.PreJoinOutlineSearch.IPreJoinOutlineProvider preJoinOutlineFactory, IOpeningsJoiner openingsJoiner)
        {
            _docH = docH;
            _openingsGrouper = openingsGrouper;
            _preJoinOutlineFactory = preJoinOutlineFactory;
            _openingsJoiner = openingsJoiner;
        }

        public List<ElementPair> ProcessPairs(List<ElementPair> pairs, List<ElementPair> allPairs)
        {
            var groupedPairs = _openingsGrouper?.Provide(pairs);

            // A missing grouper leaves groupedPairs null, so nothing is joined and an empty list
            // is returned.
            if (!groupedPairs.IsNullOrEmptyIList())
            {
                return JoinPairs(groupedPairs, allPairs);
            }

            return new List<ElementPair>();
        }

        private List<ElementPair> JoinPairs(List<List<ElementPair>> groupedPairs, List<ElementPair> allPairs)
        {
            var newRecords = new List<ElementPair>();

            if (!groupedPairs.IsNullOrEmptyIList())
            {
                foreach (var group in groupedPairs)
                {
                    var additionalInsideOpenings = FindAdditionalInsideOpenings(group, allPairs);

                    if (!additionalInsideOpenings.IsNullOrEmptyIList())
                    {
                        // The group list itself is extended, so the joiner sees the extra openings
                        // and the removal below drops them from allPairs too.
                        group.AddRange(additionalInsideOpenings);
                    }
                    
                    var newOpening = _openingsJoiner.Provide(group);

                    if (newOpening != null)
                    {
                        // Removal matches every group member by GUID. When the joiner returns
                        // null, allPairs is left as it was.
                        allPairs.RemoveAll(x => group.Any(s => s.GUID == x.GUID));
                        newRecords.Add(newOpening);
                    }
                }
            }

            return newRecords;
        }

        private List<ElementPair> FindAdditionalInsideOpenings(List<ElementPair> pairs, List<ElementPair> allPairs)
        {
            var joinedOutline = _preJoinOutlineFactory?.Provide(pairs);

            if (joinedOutline != null)
            {
                // Candidates are pairs not already in the group (compared by PairGuid) whose host
                // GUID equals that of the group's first pair, which means the group must be
                // non-empty.
                var additionalInsideOpenings = allPairs.FindAll(x => pairs.All(p => p.PairGuid != x.PairGuid) && x.HostElement.GUID == pairs[0].HostElement.GUID);

                if (!additionalInsideOpenings.IsNullOrEmptyIList())
                {
                    _docH.BimParser.CollectElementsForElementPairs(additionalInsideOpenings, false);

                    additionalInsideOpenings.ForEach(x => JoineryUtils.CalculateElementPairOutlineForJoinery(x));

                    // Keeps only candidates whose joinery outline was computed and lies within the
                    // joined outline, with a tolerance of 0.03.
                    additionalInsideOpenings.RemoveAll(x => x.OpeningOutlineForJoin == null || !joinedOutline.ContainsOtherOutline(x.OpeningOutlineForJoin, 0.03));

                    return additionalInsideOpenings;
                }
            }
            return null;
        }
    }
}
