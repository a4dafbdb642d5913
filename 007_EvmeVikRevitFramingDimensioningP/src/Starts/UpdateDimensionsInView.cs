/*
 * Rebuilds all dimensions through DimensionManager.UpdateAll, with no element picked. The manager
 * gets no id repository, and its messages go to an EmptyMessenger instead of the items provider's
 * messenger. The update runs inside one transaction.
 */
#region Namespaces

using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Manager;
using EvmeVik.Revit.FramingDimensioning.Common.Messaging;
using EvmeVik.Revit.FramingDimensioning.DataAccess.EntityRepository;
using EvmeVik.Revit.FramingDimensioning.Plugin.Providers;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

#endregion

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Starts
{
    public class UpdateDimensionsInView : ICommandStart
    {
        #region Methods

        public Result Start(UIApplication uiApp)
        {
            ItemsProvider items = ItemsProviderFactory.Create(uiApp);
            // idRepository is null because no single element is involved; UpdateAll is called
            // instead of Update.
            DimensionManager dimensionManager = new DimensionManager(
                idRepository: null,
                dimensionGroupRepository: items.DimensionGroupRepository,
                textNoteRepository: items.TextNoteGroupEntityRepository,
                tagRepository: items.TagEntityRepository,
                messenger: new EmptyMessenger());

            // Every change made by UpdateAll belongs to this one transaction, which is named
            // "main".
            using (Transaction t = new Transaction(uiApp.ActiveUIDocument.Document, "main"))
            {
                t.Start();
                dimensionManager.UpdateAll(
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
