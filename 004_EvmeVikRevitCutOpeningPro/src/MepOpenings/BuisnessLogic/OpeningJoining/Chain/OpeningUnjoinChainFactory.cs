/*
 * Builds a one-link processor chain for unjoining. Its predicate accepts any non-empty list of
 * pairs. An empty list fails it, and because the link has no Next, the chain then returns an empty
 * list without unjoining anything.
 */
using System.Linq;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Repository.Data.Factory.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Unjoin;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Chain
{
    /// <summary>
    /// Unjoin-only chain: the given openings are split into the openings they were joined from,
    /// each placed again.
    /// </summary>
    public class OpeningUnjoinChainFactory : IFactory<IOpeningProcessorChain, CoBimCoreManager>
    {
        private IValueProvider<ElementPair, ElementPair> _elementPairRecalculationProvider;
        private IValueProvider<ElementPair, OpeningCreationResult> _openingInserter;

        public OpeningUnjoinChainFactory(
            IValueProvider<ElementPair, ElementPair> elementPairRecalculationProvider,
            IValueProvider<ElementPair, OpeningCreationResult> openingInserter)
        {
            _elementPairRecalculationProvider = elementPairRecalculationProvider;
            _openingInserter = openingInserter;
        }

        public IOpeningProcessorChain Construct(CoBimCoreManager docH)
        {
            // The recalculation provider and inserter given to the factory are reused by every
            // chain it constructs. Each call still gets a new unjoiner and processor bound to the
            // given docH, with both trailing arguments set to true.
            return new OpeningProcessorChain(
                pairs => pairs.Any(),
                new OpeningProcessorUnjoiner(
                    docH,
                    new OpeningsUnjoiner(docH, _elementPairRecalculationProvider, _openingInserter, true, true)));
        }
    }
}
