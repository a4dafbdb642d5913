/*
 * Rebuilds the dimensions of one element the user picks. The element comes from the shared picker
 * in the items provider. A DimensionManager is bound to that element's stored id through an
 * EntityRepository. Update is given the whole measure configuration repository rather than a
 * single chosen configuration. All changes happen in one transaction, and an abandoned pick
 * returns Cancelled before anything is created.
 */
#region Namespaces

using EvmeVik.Common.ValueProviders.Implementations.Elements;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.DataRepositories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Manager;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Service;
using EvmeVik.Revit.FramingDimensioning.Common.Pickers.Filters;
using EvmeVik.Revit.FramingDimensioning.DataAccess.EntityRepository;
using EvmeVik.Revit.FramingDimensioning.Plugin.Providers;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;

#endregion

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Starts
{
    public class UpdateDimensions : ICommandStart
    {
        #region Methods

        public Result Start(UIApplication uiApp)
        {
            ItemsProvider items = ItemsProviderFactory.Create(uiApp);

            // get selected element
            Element element = items.ElementPicker.PickElement();
            // No element means the selection was abandoned, so no manager or transaction is
            // created.
            if (element == null) { return Result.Cancelled; }

            // The id repository reads ids stored on the picked element, converting each with
            // Guid.Parse.
            DimensionManager dimensionManager = new DimensionManager(
                new EntityRepository<string>(new ElementProvider<Element>(element), Guid.Parse),
                dimensionGroupRepository: items.DimensionGroupRepository,
                textNoteRepository: items.TextNoteGroupEntityRepository,
                tagRepository: items.TagEntityRepository,
                messenger: items.Messenger
            );

            // Revit model changes need an open transaction; "main" is its name.
            using (Transaction t = new Transaction(uiApp.ActiveUIDocument.Document, "main"))
            {
                t.Start();
                // Takes the full configuration repository, unlike ModifyDimensions, which passes
                // one configuration chosen in a dialog.
                dimensionManager.Update(
                    configFileRepository: items.MeasureConfigRepository,
                    elementMeasurer: items.ElementMeasurerGeneric,
                    elementMeasureBuilderFactory: items.ElementMeasureBuilderByConfigFactory,
                    parameterProvider: items.ParametersProvider);
                t.Commit();
            }
            return Result.Succeeded;
        }

        #endregion
    }
}
