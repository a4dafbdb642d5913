/*
 * Lets the user re-dimension one picked dimension with a configuration they choose. It checks the
 * configuration location, has the user pick a dimension and reads the group id stored on that
 * element. It then looks up the element's dimension group and the configuration that group names.
 * A tree-view dialog is opened that lists only that configuration. If the user confirms, the
 * dimension group is rebuilt from the chosen configuration inside a single transaction.
 */
#region Namespaces

using Ac.Mui;
using EvmeVik.Common.ValueProviders.Implementations.Elements;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.DataRepositories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Manager;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Service;
using EvmeVik.Revit.FramingDimensioning.Common.Pickers.Filters;
using EvmeVik.Revit.FramingDimensioning.DataAccess.EntityRepository;
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;
using EvmeVik.Revit.FramingDimensioning.Plugin.Providers;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewInitiliazers;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TreeViewModels;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Linq;

#endregion

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Starts
{
    public class ModifyDimensions : ICommandStart
    {
        #region Methods

        public Result Start(UIApplication uiApp)
        {
            ItemsProvider items = ItemsProviderFactory.Create(uiApp);
            // A missing configuration location stops the command before anything is picked, so no
            // later repository call runs without one.
            if (items.ConfigurationsLocationProvider.Provide() == null)
            {
                items.Messenger.ShowError(Localization.GetString("messageConfigPathIsInvalidOrDoesntExist"), Localization.GetString("captionPath"));
                return Result.Failed;
            }

            // initialize
            ElementPicker elementPicker = new ElementPicker(uiApp.ActiveUIDocument, new TypeSelectionFilter<Dimension>());
            var measureConfigRepository = items.MeasureConfigRepository;
            var dimensionGroupRepository = items.DimensionGroupRepository;
            var messenger = items.Messenger;

            // get selected element
            Element element = elementPicker.PickElement();
            // A null pick means the selection was abandoned, so nothing is read or changed.
            if (element == null) { return Result.Cancelled; }

            // get group id of the element
            string id =
                new EntityRepository<string>(
                    new ElementProvider<Element>(element),
                    Guid.Parse)
                .Get().FirstOrDefault();
            // An element with no stored group id falls back to Guid.Empty's string, so the lookup
            // below still runs. Re-parsing with Guid.Parse and formatting gives the default
            // lowercase hyphenated form used as the key. A stored string that is not a Guid would
            // throw FormatException.
            if (id == null) { id = Guid.Empty.ToString(); }

            // find dimension group preset of the element
            DimensionGroup result = dimensionGroupRepository.Get(Guid.Parse(id).ToString()).Value;
            // Both a missing group and a group whose ConfigID is Guid.Empty end the command with
            // Failed, after telling the user no configuration is attached.
            if (result == null || result.ConfigID == Guid.Empty)
            {
                messenger.ShowMessage(Localization.GetString("messageDimensionDoesNotHaveAnyConfig"), Localization.GetString("captionNotFound"));
                return Result.Failed;
            }

            // Wraps the measure configuration repository so it is scoped to the single
            // configuration named by the group; the HasValue check confirms that configuration
            // exists.
            var filteredRepo = new OneItemRepository<MeasureConfiguration>(measureConfigRepository, result.ConfigName);
            if (!filteredRepo.Get(result.ConfigName).HasValue)
            {
                messenger.ShowMessage(Localization.GetString("messageConfigNotFound"), Localization.GetString("captionNotFound"));
                // A missing configuration is reported but still returns Succeeded.
                return Result.Succeeded;
            }

            // show configurations in tree view
            MainTreeViewModel vm = new MainTreeViewModelProvider(items, new CenterScreenViewPositionInitalizer(), null, true, true).Provide();
            // Swapping in the filtered repository makes the dialog offer only the group's own
            // configuration.
            vm.ConfigurationSelectionViewModel.ChangeRepository(filteredRepo);

            bool result2 = vm.ShowView();
            // Closing the dialog without confirming leaves the model untouched and returns
            // Succeeded.
            if (result2 == false) { return Result.Succeeded; }

            // update dimension
            DimensionManager dimensionManager = new DimensionManager(
                new EntityRepository<string>(new ElementProvider<Element>(element), Guid.Parse),
                dimensionGroupRepository,
                items.TextNoteGroupEntityRepository,
                items.TagEntityRepository,
                messenger);

            // Model changes must happen inside an open Revit transaction; "main" is its name.
            using (Transaction t = new Transaction(uiApp.ActiveUIDocument.Document, "main"))
            {
                t.Start();

                // Uses the configuration selected in the dialog, not the one read from the group.
                dimensionManager.Update(
                    vm.ConfigurationSelectionViewModel.SelectedMeasureConfiguration.Model,
                    items.ElementMeasurerGeneric,
                    items.ElementMeasureBuilderByConfigFactory,
                    items.ParametersProvider);
                // Only the commit makes the update part of the document.
                t.Commit();
            }
            return Result.Succeeded;
        }

        #endregion
    }
}
