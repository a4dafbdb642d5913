/*
 * Dimensions a set of elements using a configuration the user picks in a dialog. Start first
 * rejects 3D views and a missing configurations location. It then loads the chosen configuration,
 * asks the injected provider for elements (including linked-model elements when the configuration
 * says so), and records the configuration as last used. Inside one transaction it measures the
 * elements and saves the dimensions, text notes and tags. Text notes and tags are saved with the
 * ID returned when the dimensions are saved.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Ac.Mui;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using EvmeVik.CollectionExtensions;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Helpers;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Manager;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Service.Interfaces;
using EvmeVik.Revit.FramingDimensioning.DataAccess.EntityRepository;
using EvmeVik.Revit.FramingDimensioning.Plugin.Providers;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewInitiliazers;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TreeViewModels;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Views;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Starts
{
    internal class DimensionElements : ICommandStart
    {
        /// <summary>
        /// Called with the configuration's linked-model flag; it returns the elements to measure,
        /// and an empty result ends the command as Failed.
        /// </summary>
        private IValueProvider<bool, IEnumerable<ElementOrLinkedElement>> _elementsProvider;
        /// <summary>
        /// Passed unchanged to the dimension and text note persisters.
        /// </summary>
        private bool _saveDimensionWithElements;

        internal DimensionElements(IValueProvider<bool, IEnumerable<ElementOrLinkedElement>> elementsProvider, bool saveDimensionWithElements)
        {
            _elementsProvider = elementsProvider;
            _saveDimensionWithElements = saveDimensionWithElements;
        }

        public Result Start(UIApplication uiApp)
        {
            var itemsProvider = ItemsProviderFactory.Create(uiApp);
            var msgService = itemsProvider.Messenger;

            if (itemsProvider.ViewProvider.Provide().ViewType == ViewType.ThreeD)
            {
                msgService.ShowError(Ac.Mui.Localization.GetString("messageCannotDimensionIn3dViews"), Ac.Mui.Localization.GetString("captionFailed"));
                return Result.Failed;
            }

            // A null configurations location stops the command before any dialog opens.
            if (itemsProvider.ConfigurationsLocationProvider.Provide() == null)
            {
                msgService.ShowError(Ac.Mui.Localization.GetString("messageConfigPathIsInvalidOrDoesntExist"), Ac.Mui.Localization.GetString("captionPath"));
                return Result.Failed;
            }

            var repository = itemsProvider.MeasureConfigRepository;

            //Show Config Selector
            var configurationViewModel = new ConfigurationSelectionMainViewModel(itemsProvider.AvailableConfigurationRepository, new MainTreeViewModelProvider(itemsProvider, loadWallOptionValues : true, loadDimensionTypeOption : true), itemsProvider.LastConfigProvider);
            configurationViewModel.SetSmartDimensionsTexts();

            var selector = new ConfigurationSelectionMainView(configurationViewModel, new ViewPositionInitializer());
            // Closing the selector without confirming returns Cancelled, with no change to the
            // document.
            if (!selector.ShowDialog().Value)
                return Result.Cancelled;

            var idSelected = configurationViewModel.SelectedConfiguration;

            // The selected ID is looked up in the measure config repository; the result may carry
            // no value.
            var configuration = repository.Get(idSelected);

            IEnumerable<ElementOrLinkedElement> elementsToMeasure = Enumerable.Empty<ElementOrLinkedElement>();
            // With no configuration value, the element provider is never called and
            // elementsToMeasure stays empty.
            if(configuration?.Value != null)
            {
                elementsToMeasure = _elementsProvider.Provide(configuration.Value.Settings.TotalMeasureDetails.MeasureElementsFromLinkedModels);
                // An empty selection returns Failed without a message, before the last-used
                // configuration is saved.
                if (!elementsToMeasure.Any())
                    return Result.Failed;
            }

            //change the last used configuration
            configuration.Do(t => itemsProvider.AppSettingsRepository.Save(new BusinessLogic.Application.AppSettings {Name = "AppSettings", LastUsedConfiguration = t.ID, LastUsedConfigurationName = t.Name }));

            var elementMeasureBuilder = itemsProvider.ElementMeasureBuilderByConfigFactory;

            //config
            var measutementManagerFactory = new MeasurementManagerFactoryByConfig(itemsProvider.ViewProvider);

            using var transaction = new Transaction(uiApp.ActiveUIDocument.Document, "main");
            transaction.Start();

            // Empty defaults keep the lists valid if the block below does not run; MeasureElements
            // replaces them through its return value and out parameter.
            IList<Dimension> dimensions = new List<Dimension>();
            IList<TextNote> textNotes = new List<TextNote>();
            configuration.Do(config =>
            {
                var persister = new DimensionPersister(config, itemsProvider.DimensionGroupRepository);

                // Cut, model and cut-opening dimensions are all requested; whether intersected
                // texts are moved out follows the configuration's TotalMeasureDetails setting.
                dimensions = itemsProvider.ElementMeasurerGeneric.MeasureElements(elementsToMeasure, elementMeasureBuilder.Create(configuration.Value), measutementManagerFactory.Create(config.Settings), itemsProvider.ParametersProvider,
                    out textNotes, out var tags,
                    withCutDimensions : true, withModelDimensions : true, withCutOpeningDimensions : true, moveOutIntersectedTexts:config.Settings.TotalMeasureDetails.MoveOutIntersectedDimensionText);

                // The returned ID is passed on to the text note and tag persisters, so all three
                // are saved under the same ID.
                var id = persister.SaveDimensions(dimensions, elementsToMeasure.Select(e => e.GetElementAndDocument()), _saveDimensionWithElements);

                new TextNotesPersister(config, itemsProvider.TextNoteGroupEntityRepository).Save(textNotes, elementsToMeasure.Select(e => e.GetElementAndDocument()), _saveDimensionWithElements, id);

                // Tags are persisted only when measuring produced any.
                if(tags.Any())
                    new TagsPersister(config, itemsProvider.TagEntityRepository).Save(tags, id);
            });

            // A single commit covers the measuring and all three saves together.
            transaction.Commit();

            return Result.Succeeded;
        }
    }
}
