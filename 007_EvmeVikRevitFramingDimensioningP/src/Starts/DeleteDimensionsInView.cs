/*
 * Removes every entity returned by the items provider's dimension group, text note group and tag
 * repositories, all in one Revit transaction. Each repository is first cast to
 * EntityRepository<DimensionGroup>. If a repository has another runtime type, the cast throws
 * InvalidCastException before any of its entities are touched.
 */
using Ac.Mui;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Manager;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs;
using EvmeVik.Revit.FramingDimensioning.DataAccess.EntityRepository;
using EvmeVik.Revit.FramingDimensioning.Plugin.Providers;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Starts
{
    public class DeleteDimensionsInView : ICommandStart
    {
        public Result Start(UIApplication uiApp)
        {
            var itemsProvider = ItemsProviderFactory.Create(uiApp);
            var msgService = itemsProvider.Messenger;

            using var transaction = new Transaction(uiApp.ActiveUIDocument.Document, "main");
            transaction.Start();
            var re1 = (EntityRepository<DimensionGroup>)itemsProvider.DimensionGroupRepository;
            // Entities are deleted one at a time by ID; an empty repository leaves the loop with
            // nothing to do.
            foreach (var entity in re1.Get())
            {
                re1.Delete(entity.ID);
            }

            var re2 = (EntityRepository<DimensionGroup>)itemsProvider.TextNoteGroupEntityRepository;
            foreach (var entity in re2.Get())
            {
                re2.Delete(entity.ID);
            }

            var re3 = (EntityRepository<DimensionGroup>)itemsProvider.TagEntityRepository;
            foreach (var entity in re3.Get())
            {
                re3.Delete(entity.ID);
            }

            transaction.Commit();

            return Result.Succeeded;
        }
    }
}
