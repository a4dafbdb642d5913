/*
 * Builds the whole opening-insertion pipeline for one CoBimCoreManager and returns it as a
 * provider that turns an element pair into an OpeningCreationResult. An intersection result
 * provider and a host datum chain feed the chain of insertion-data providers, a separate chain of
 * creation providers is built next to it, and both go into an OpeningInserter. Every part receives
 * the same docH, so the returned inserter works on that one document. Each Construct call creates
 * new instances and keeps nothing between calls.
 */
#region Namespaces

using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Repository.Data.Factory.Interfaces;
using Autodesk.Revit.DB;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers.HostObjectInsertionCalculation;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using JetBrains.Annotations;

#endregion

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion
{
    /// <summary>
    /// фабрика по созданию обработчика по размещению проёма
    /// </summary>
    [PublicAPI]
    public class OpeningInserterFactory :
        IFactory<IValueProvider<ElementPair, OpeningCreationResult>,
            CoBimCoreManager>
    {
        /// <inheritdoc />
        public IValueProvider<ElementPair, OpeningCreationResult> Construct(CoBimCoreManager docH)
        {
            /// стратегия по вычислению точки пересечения двух объектов на видовом экране
            var intersectionResultProvider = new IntersectionResultProvider(docH);

            /// фабрика провайдеров по вычислению данных по размещению проёма
            var insertionDataProviderFactory =
                new OpeningInsertionDataProviderFactory(docH);

            /// провайдер по вычислению данных по размещению проёма
            var insertionDataProvider = insertionDataProviderFactory.Construct(
                new OpeningInsertionDataProviderFactoryArgs(
                    intersectionResultProvider,
                    new HostDatumChainFactory().Construct(docH)));
            
            // The creation chain routes by the same host-kind tests as the insertion-data chain,
            // so a pair reaches matching branches in both.
            var creatorProviderFactory = new OpeningCreatorProviderFactory();
            var creatorProvider = creatorProviderFactory.Construct(docH);
            
            // The inserter takes the insertion-data provider first and the creation provider
            // second.
            return new OpeningInserter(
                docH,
                insertionDataProvider,
                creatorProvider
            );
        }
    }
}
