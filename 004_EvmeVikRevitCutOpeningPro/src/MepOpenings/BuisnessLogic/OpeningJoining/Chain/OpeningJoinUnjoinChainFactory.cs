/*
 * Builds a two-link opening processor chain. The first link unjoins openings when every pair in
 * the batch is already joined. The next link joins pairs grouped by host when the batch is
 * non-empty. The recalculation and insertion providers given to the constructor are stored and
 * passed to a new unjoiner each time Construct runs. The join link is built exactly as in the
 * host-grouped join chain factory.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Grouping;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.OpeningBoundary.PreJoinOutlineSearch;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Join;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Types.Pair;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Types.Relations;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Unjoin;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Unjoin.Pair;
using EvmeVik.Repository.Data.Factory.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Chain
{
    public class OpeningJoinUnjoinChainFactory : IFactory<IOpeningProcessorChain, CoBimCoreManager>
    {
        private IValueProvider<ElementPair, ElementPair> _elementPairRecalculationProvider;
        private IValueProvider<ElementPair, OpeningCreationResult> _openingInserter;

        public OpeningJoinUnjoinChainFactory(
            IValueProvider<ElementPair, ElementPair> elementPairRecalculationProvider,
            IValueProvider<ElementPair, OpeningCreationResult> openingInserter)
        {
            _elementPairRecalculationProvider = elementPairRecalculationProvider;
            _openingInserter = openingInserter;
        }

        public IOpeningProcessorChain Construct(CoBimCoreManager docH)
        {
            // The unjoiner maps a pair list to a pair list and receives both stored providers plus
            // two boolean flags, both set to true.
            IFactory<List<ElementPair>, List<ElementPair>> openingUnjoiner = new OpeningsUnjoiner(
                docH,
                _elementPairRecalculationProvider,
                _openingInserter,
                true, true);

            return new OpeningProcessorChain(
                (pairs) => {
                    // All() is also true for an empty list, so an empty batch meets this first
                    // condition as well.
                    return pairs.All(p => p.IsJoined);
                },
                new OpeningProcessorUnjoiner(
                    docH,
                    openingUnjoiner)
                )
            {
                // Next is set in an object initializer, which places the join link after the
                // unjoin link.
                Next = new OpeningProcessorChain(
                    (pairs) => {
                        return pairs.Any();
                    },
                    new OpeningJoinProcessor(
                        docH,
                        new OpeningGroupingByHostProvider(),
                        new PreJoinOutlineProvider(new OpeningBoundaryPointsProvider(docH,
                            new OpeningWhProvider(docH))),
                        new OpeningsJoinerFactory(docH).Construct()
                        )
                )
            };
        }
    }
}
