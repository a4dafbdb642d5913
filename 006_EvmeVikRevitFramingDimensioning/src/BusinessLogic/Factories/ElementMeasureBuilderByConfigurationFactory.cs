using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Common.Model;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.Common.Factories;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories
{
    /// <summary>
    /// The rule picker of a configuration. The repositories and providers the plug-in hands in are
    /// not read: the builder picks rules by category and the rule's own filters.
    /// </summary>
    public class ElementMeasureBuilderByConfigurationFactory : IFactory<ElementMeasureBuilder, MeasureConfiguration>
    {
        public ElementMeasureBuilderByConfigurationFactory(IGetRepositoryWithCategoryAndId<DisplayModel<HashSet<int>>> groupRepository,
            IGetRepositoryWithMaybe<DisplayModel<IFilterProvider>> filtersRepository,
            IGetRepositoryWithCategory<IFilterBy<Element, Parameter, object>> parameterFiltersRepository,
            IProvider<Document> documentProvider, IProvider<View> viewProvider)
        {
        }

        public ElementMeasureBuilder Create(MeasureConfiguration configuration) => new ElementMeasureBuilder(configuration);
    }
}
