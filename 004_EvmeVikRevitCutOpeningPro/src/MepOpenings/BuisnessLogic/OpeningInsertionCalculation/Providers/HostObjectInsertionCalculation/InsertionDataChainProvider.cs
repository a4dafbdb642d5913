/*
 * Routes an element pair through a chain of insertion-data providers. If Predicate accepts the
 * pair, this link's ValueProvider answers; otherwise the pair passes to NextValueProvider, and
 * null comes back at the end of the chain.
 */
using System;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers.HostObjectInsertionCalculation
{
    public class InsertionDataChainProvider : IInsertionDataProvider
    {
        public Func<ElementPair, bool> Predicate { get; set; }
        public IInsertionDataProvider ValueProvider { get; set; }
        public IInsertionDataProvider NextValueProvider { get; set; }

        public IOpeningInsertionData Provide(ElementPair item)
        {
            // A null Predicate counts as no match, so the link only forwards. ValueProvider must
            // be set whenever Predicate can return true.
            if (Predicate != null && Predicate(item))
            {
                return ValueProvider.Provide(item);
            }

            if (NextValueProvider != null)
            {
                return NextValueProvider.Provide(item);
            }

            return null;
        }
    }
}
