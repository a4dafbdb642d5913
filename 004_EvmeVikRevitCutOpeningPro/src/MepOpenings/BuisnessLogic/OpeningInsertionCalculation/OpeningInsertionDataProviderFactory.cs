/*
 * Builds the chain that computes insertion data for an element pair, choosing a provider by host
 * kind. The argument class carries the intersection result provider and the host datum provider,
 * and the factory adds its stored docH and hands them to every link. The links are tested in
 * order: simple wall, arc wall, simple floor, ceiling or roof, structural framing, and
 * EmptyInsertionDataProvider ends the chain with null. All links share the same two provider
 * instances from the arguments, so any state these providers hold is shared across host kinds.
 */
#region Namespaces

using EvmeVik.Repository.Data.Factory.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers.HostObjectInsertionCalculation;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using JetBrains.Annotations;

#endregion

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation
{
    /// <summary>
    /// Аргументы для фабрики провайдера данных by OpeningInsertionDataProviderFactory
    /// </summary>
    public class OpeningInsertionDataProviderFactoryArgs
    {
        /// <summary>
        /// Провайдер по пересечению габаритного ящика 
        /// хоста и экземпляра открытия во вкладке документа.
        /// </summary>
        [PublicAPI]
        [NotNull]
        public IIntersectionResultProvider IntersectionResultProvider { get; private set; }

        /// <summary>
        /// Провайдер по вычислению объекта хоста с данными для конкретной реализации.
        /// </summary>
        [PublicAPI]
        [NotNull]
        public IHostDatumProvider HostDatumInfoProvider { get; private set; }

        /// <summary>
        /// Аргументы для фабрики провайдера данных by OpeningInsertionDataProviderFactory
        /// </summary>
        /// <param name="intersectionResultProvider"></param>
        /// <param name="hostDatumInfoProvider"></param>
        public OpeningInsertionDataProviderFactoryArgs(
            [NotNull] IIntersectionResultProvider intersectionResultProvider,
            [NotNull] IHostDatumProvider hostDatumInfoProvider)
        {
            // Both references are stored as given with no null check; the private setters keep
            // them fixed after construction.
            IntersectionResultProvider = intersectionResultProvider;
            HostDatumInfoProvider = hostDatumInfoProvider;
        }
    }

    /// <summary>
    /// Фабрика по вычислению провайдера данных для размещения проёма во вкладке документа. 
    /// </summary>
    [PublicAPI]
    public class OpeningInsertionDataProviderFactory
        : IFactory<IInsertionDataProvider,
            OpeningInsertionDataProviderFactoryArgs>
    {
        #region Constructors

        /// <summary>
        /// Фабрика по вычислению провайдера данных для размещения проёма во вкладке документа.
        /// </summary>
        /// <param name="docH"></param>
        public OpeningInsertionDataProviderFactory(CoBimCoreManager docH)
        {
            // The document is captured once here and passed to every link that Construct builds,
            // so one factory serves one document.
            _docH = docH;
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        public IInsertionDataProvider Construct(
            OpeningInsertionDataProviderFactoryArgs args)
        {
            // The predicates are method groups taking ElementPair directly, while the creation
            // chain wraps the same tests around OpeningCreationData. A pair matching several tests
            // goes to the first link that accepts it. Only the structural framing provider is
            // built without the intersection result provider.
            return new InsertionDataChainProvider()
            {
                Predicate = SimpleWallInsertionDataProvider.IsSimpleWall,
                ValueProvider = new SimpleWallInsertionDataProvider(
                    _docH,
                    args.HostDatumInfoProvider,
                    args.IntersectionResultProvider),
                NextValueProvider = new InsertionDataChainProvider()
                {
                    Predicate = ArcWallInsertionDataProvider.IsArcWall,
                    ValueProvider = new ArcWallInsertionDataProvider(
                        _docH,
                        args.HostDatumInfoProvider,
                        args.IntersectionResultProvider),
                    NextValueProvider = new InsertionDataChainProvider()
                    {
                        Predicate = SimpleFloorCeilingRoofInsertionDataProvider.IsSimpleFloorCeilingRoof,
                        ValueProvider = new SimpleFloorCeilingRoofInsertionDataProvider(
                            _docH,
                            args.HostDatumInfoProvider,
                            args.IntersectionResultProvider),
                        NextValueProvider = new InsertionDataChainProvider()
                        {
                            Predicate = StructuralFramingInsertionDataProvider.IsStructuralFraming,
                            ValueProvider = new StructuralFramingInsertionDataProvider(
                                _docH,
                                args.HostDatumInfoProvider),
                            NextValueProvider = new EmptyInsertionDataProvider()
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Set only in the constructor and read by Construct.
        /// </summary>
        private CoBimCoreManager _docH;

        #endregion
    }
}
