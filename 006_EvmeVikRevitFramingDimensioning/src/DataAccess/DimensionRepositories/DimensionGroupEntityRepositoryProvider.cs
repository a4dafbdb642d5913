/*
 * Builds a dimension group repository for the document active in Revit. It stores groups on the
 * active view, in the schema that EntityRepository's default constructor also uses, and keys them
 * by each group's ID.
 */
using Autodesk.Revit.UI;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Service;
using EvmeVik.Revit.FramingDimensioning.Common.Factories;
using EvmeVik.Revit.FramingDimensioning.Common.Providers;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.DimensionRepositories
{
    /// <summary>
    /// The dimension groups of the active view, in the same schema the plug-in's items use.
    /// </summary>
    public class DimensionGroupEntityRepositoryProvider : IProvider<DimensionGroupEntityRepository>
    {
        private readonly UIApplication _uiApp;

        public DimensionGroupEntityRepositoryProvider(UIApplication uiApp)
        {
            _uiApp = uiApp;
        }

        /// <summary>
        /// Each call makes a new repository. The active UI document is read at this moment, and
        /// ActiveViewProvider then asks that document for its active view whenever the repository
        /// needs it.
        /// </summary>
        public DimensionGroupEntityRepository Provide() =>
            new DimensionGroupEntityRepository(new ActiveViewProvider(_uiApp.ActiveUIDocument),
                new DimensionSchemaProvider(new SchemaFactory("DimensionRepository")), dg => dg.ID);
    }
}
