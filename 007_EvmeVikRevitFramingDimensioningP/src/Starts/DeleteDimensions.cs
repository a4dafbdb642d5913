/*
 * Lets the user pick one dimension that passes both a type filter and a schema-based
 * DimensionFilter. It then deletes that dimension through a DimensionManager, which also receives
 * the group, text note and tag repositories. The delete runs in a single Revit transaction that is
 * opened only after a successful pick.
 */
using System;

using Ac.Mui;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using EvmeVik.Common.ValueProviders.Implementations.Elements;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Filters;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Manager;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Service;
using EvmeVik.Revit.FramingDimensioning.Common.Pickers.Filters;
using EvmeVik.Revit.FramingDimensioning.DataAccess.EntityRepository;
using EvmeVik.Revit.FramingDimensioning.Plugin.Providers;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Starts
{
    public class DeleteDimensions : ICommandStart
    {
        public Result Start(UIApplication uiApp)
        {
            var itemsProvider = ItemsProviderFactory.Create(uiApp);
            var msgService = itemsProvider.Messenger;

            // DELETE _> Entrada por el usuario

            var filterType = new TypeSelectionFilter<Dimension>();
            var filterParameter = new DimensionFilter(itemsProvider.SchemaProvider);
            // The composed filter accepts an element only if every inner filter accepts it, so
            // non-dimensions and dimensions rejected by DimensionFilter cannot be picked.
            var filterComposed = new ComposedByAndSelectionFilter(new ISelectionFilter[] { filterType, filterParameter });

            var dimension = new ElementPicker(uiApp.ActiveUIDocument, filterComposed).PickElement();
            if (dimension == null)
            {
                // Cancelling the pick returns before any transaction exists, so the document is
                // left untouched.
                return Result.Cancelled;
            }

            // This repository covers only the picked element; its string keys go through
            // Guid.Parse, which throws FormatException on text that is not a GUID.
            var repGeneric = new EntityRepository<string>(new ElementProvider<Element>(dimension), o => Guid.Parse(o));

            var entityManager = new DimensionManager(
                repGeneric, 
                itemsProvider.DimensionGroupRepository, 
                itemsProvider.TextNoteGroupEntityRepository, 
                itemsProvider.TagEntityRepository,
                itemsProvider.Messenger);


            // using var disposes the transaction when Start returns; if Delete throws before
            // Commit, disposing the started transaction rolls its changes back.
            using var transaction = new Transaction(uiApp.ActiveUIDocument.Document, "main");
            transaction.Start();
            entityManager.Delete();

            transaction.Commit();

            return Result.Succeeded;
        }
    }
}
