/*
 * Dimensions one picked element in a non-3D view. Start loads the measure rule and chooses a
 * measurer by the element's built-in category and that rule. It measures inside a Revit
 * transaction and saves any resulting dimensions with an empty group ID and the name none.
 * StartInitialNotUsed runs a similar flow through the items provider's view, picker and generic
 * measurer, taking the dimension type from the rule. Both paths set the static
 * GLOBAL_SETTINGS.DocumentStatic to the active document before measuring.
 */
using System;
using System.Linq;

using Ac.Mui;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using EvmeVik.Common.ValueProviders.Implementations.Elements;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Manager;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers.Providers;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Service;
using EvmeVik.Revit.FramingDimensioning.Common.Messaging;
using EvmeVik.Revit.FramingDimensioning.DataAccess.DimensionRepositories;
using EvmeVik.Revit.FramingDimensioning.Plugin.Providers;
using EvmeVik.Revit.FramingExtensions4D;

using EvmeVik.ElementExtentions;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Starts
{
    public class DimensionElement : ICommandStart
    {
        public Result Start(UIApplication uiApp)
        {
            // This check comes before any items provider is created, so a standalone
            // DefaultMessenger shows the message.
            if (uiApp.ActiveUIDocument.ActiveView.ViewType == ViewType.ThreeD)
            {
                var auxMsgService = new DefaultMessenger();
                auxMsgService.ShowMessage(Ac.Mui.Localization.GetString("messageCannotDimensionIn3dViews"), Ac.Mui.Localization.GetString("captionFailed"));
                return Result.Failed;
            }

            var element = new ElementPicker(uiApp.ActiveUIDocument).PickElement();
            // Cancelled covers both an aborted pick and an element without a category, since
            // measurer selection depends on the category.
            if (element?.Category == null)
            {
                return Result.Cancelled;
            }

            ElementMeasureRule rule = ItemsProviderFactory.Create(uiApp).ElementMeasureConfigProvider.Provide();

            // Missing cut settings get defaults so measurers can read them; a null rule is passed
            // on unchanged.
            if (rule != null && rule.CutsSettings == null)
            {
                rule.CutsSettings = new CutsSettings();
            }

            GLOBAL_SETTINGS.DocumentStatic = uiApp.ActiveUIDocument.Document;

            IElementMeasurer<Element> elementMeasurer = new ElementMeasurerProviderByBuiltInCategoryAndRules(new DocumentContainer(uiApp), rule).Provide(element);

            using var transaction = new Transaction(uiApp.ActiveUIDocument.Document, "main");
            transaction.Start();
            // Measuring creates elements in the model, so it must run after transaction.Start,
            // because Revit rejects model changes outside an open transaction.
            var dimensions = elementMeasurer.Measure(element);
            // A null or empty result saves nothing, but the transaction is still committed.
            if (dimensions != null && dimensions.Any())
            {
                // Guid.Empty and none act as group ID and name because no configuration is
                // involved in this command.
                var dimensionManager = new DimensionPersister(Guid.Empty, "none", new DimensionGroupEntityRepositoryProvider(uiApp).Provide());
                dimensionManager.SaveDimensions(dimensions);
            }

            transaction.Commit();

            return Result.Succeeded;
        }
        public Result StartInitialNotUsed(UIApplication uiApp)
        {
            var itemsProvider = ItemsProviderFactory.Create(uiApp);
            var msgService = itemsProvider.Messenger;

            var activeView = itemsProvider.ViewProvider.Provide();

            if (activeView.ViewType == ViewType.ThreeD)
            {
                msgService.ShowMessage(Ac.Mui.Localization.GetString("messageCannotDimensionIn3dViews"), Ac.Mui.Localization.GetString("captionFailed"));
                return Result.Failed;
            }

            var selectedElement = itemsProvider.ElementPicker.PickElement();
            if (selectedElement == null)
            {
                return Result.Cancelled;
            }

            //configuration
            ElementMeasureRule rule = itemsProvider.ElementMeasureConfigProvider.Provide();
            
            var elementMeasurerPoints = new ElementMeasurerGeneric(uiApp.ActiveUIDocument);
            // The dimension type is looked up by the rule's DimensionType.Id, so this path needs a
            // rule that carries a dimension type.
            elementMeasurerPoints.Dimensioner.DimensionType = itemsProvider.DimensionTypeRepository.GetDimensionType(rule.DimensionType.Id);

            GLOBAL_SETTINGS.DocumentStatic = uiApp.ActiveUIDocument.Document;

            using var transaction = new Transaction(uiApp.ActiveUIDocument.Document, "main");
            transaction.Start();
            var dimensions = elementMeasurerPoints.MeasureElement(selectedElement, rule);

            // Unlike Start, the result is saved without first checking whether it is empty.
            var dimensionManager = new DimensionPersister(Guid.Empty, "none", itemsProvider.DimensionGroupRepository);
            dimensionManager.SaveDimensions(dimensions);

            transaction.Commit();

            return Result.Succeeded;
        }
    }
}
