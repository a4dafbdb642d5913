/*
 * Builds a chain of HostDatumChainProvider links that sends each ElementPair to a datum provider
 * by host type. The order is simple wall, arc wall, simple floor/ceiling/roof, then structural
 * framing, with EmptyDatumProvider as the fallback when no predicate accepts the pair. Each link
 * checks its predicate first, so if an element passes two predicates, the earlier link's provider
 * handles it. All providers share the same docH, and each call builds new provider instances.
 */
using EvmeVik.Repository.Data.Factory.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Providers;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers.HostObjectInsertionCalculation;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation;

public class HostDatumChainFactory : IFactory<IHostDatumProvider, CoBimCoreManager>
{
    public IHostDatumProvider Construct(CoBimCoreManager docH)
    {
        // Reordering these links changes which provider handles an element that matches more than
        // one predicate.
        return new HostDatumChainProvider()
        {
            Predicate = SimpleWallInsertionDataProvider.IsSimpleWall,
            ValueProvider = new SimpleWallDatumProvider(docH),
            NextValueProvider = new HostDatumChainProvider()
            {
                Predicate = ArcWallInsertionDataProvider.IsArcWall,
                ValueProvider = new ArcWallDatumProvider(docH),
                NextValueProvider = new HostDatumChainProvider()
                {
                    Predicate = SimpleFloorCeilingRoofInsertionDataProvider.IsSimpleFloorCeilingRoof,
                    ValueProvider = new SimpleFloorCeilingRoofDatumProvider(docH),
                    NextValueProvider = new HostDatumChainProvider()
                    {
                        Predicate = StructuralFramingInsertionDataProvider.IsStructuralFraming,
                        ValueProvider = new StructuralFramingDatumProvider(docH),
                        NextValueProvider = new EmptyDatumProvider()
                    }
                }
            }
        };
    }
}
