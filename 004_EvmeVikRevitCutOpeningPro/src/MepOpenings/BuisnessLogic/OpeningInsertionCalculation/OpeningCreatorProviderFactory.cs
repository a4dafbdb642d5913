/*
 * Builds the chain that picks an opening creation provider by host kind. The links are tested in
 * order: simple wall, arc wall, simple floor, ceiling or roof, structural framing, and
 * EmptyOpeningCreationProvider ends the chain with null. The static predicates pass the data's
 * Pair to the same tests that the insertion-data providers use, so both chains sort a pair into
 * the same host kind.
 */
#region Namespaces

using EvmeVik.Repository.Data.Factory.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Providers;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers.HostObjectInsertionCalculation;

#endregion

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation
{
    /// <summary>
    /// Фабрика по вычислению провайдера данных для размещения проёма в объекте хоста. 
    /// </summary>
    public class OpeningCreatorProviderFactory
        : IFactory<IOpeningCreationProvider,
            CoBimCoreManager>
    {
        #region Methods

        /// <inheritdoc />
        public IOpeningCreationProvider Construct(CoBimCoreManager docH)
        {
            // Order matters: a pair that passes more than one test goes only to the first, so a
            // pair passing both IsSimpleWall and IsArcWall is handled by the simple wall provider.
            // Each Construct call creates new providers bound to docH.
            return new OpeningCreationChainProvider()
            {
                            Predicate = IsSimpleWall,
                            ValueProvider = new OpeningInSimpleWallProvider(
                                docH),
                            NextValueProvider = new OpeningCreationChainProvider()
                            {
                                Predicate = IsArcWall,
                                ValueProvider = new OpeningInArcWallProvider(
                                    docH),
                                NextValueProvider = new OpeningCreationChainProvider()
                                {
                                    Predicate = IsSimpleFloorCeilingRoof,
                                    ValueProvider = new OpeningInSimpleFloorCeilingRoofProvider(
                                        docH),
                                    NextValueProvider = new OpeningCreationChainProvider()
                                    {
                                        Predicate = IsStructuralFraming,
                                        ValueProvider = new OpeningInStructuralFramingDataProvider(
                                            docH),
                                        NextValueProvider = new EmptyOpeningCreationProvider()
                                    }
                                }
                            }
            };
        }
            
        /// <summary>
        /// Routing reads only Pair; the insertion data and the point-restore flag play no part.
        /// </summary>
        public static bool IsStructuralFraming(OpeningCreationData arg)
        {
            return StructuralFramingInsertionDataProvider.IsStructuralFraming(arg.Pair);
        }

        /// <summary>
        /// Delegates to the floor, ceiling and roof insertion-data provider's test on the pair.
        /// </summary>
        public static bool IsSimpleFloorCeilingRoof(OpeningCreationData arg)
        {
            return SimpleFloorCeilingRoofInsertionDataProvider.IsSimpleFloorCeilingRoof(arg.Pair);
        }

        /// <summary>
        /// Delegates to the arc wall insertion-data provider's test on the pair.
        /// </summary>
        public static bool IsArcWall(OpeningCreationData arg)
        {
            return ArcWallInsertionDataProvider.IsArcWall(arg.Pair);
        }

        /// <summary>
        /// Delegates to the simple wall insertion-data provider's test on the pair; this is the
        /// first test the chain tries.
        /// </summary>
        public static bool IsSimpleWall(OpeningCreationData arg)
        {
            return SimpleWallInsertionDataProvider.IsSimpleWall(arg.Pair);
        }
        #endregion
    }
}
