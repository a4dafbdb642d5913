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
    /// The rule picker of a configuration, with the groups, filters, document and view the
    /// measuring of the configuration reads.
    /// </summary>
    public class ElementMeasureBuilderByConfigurationFactory : IFactory<ElementMeasureBuilder, MeasureConfiguration>
    {
        public ElementMeasureBuilderByConfigurationFactory() : this(null, null, null, null, null)
        {
        }

        public ElementMeasureBuilderByConfigurationFactory(IGetRepositoryWithCategoryAndId<DisplayModel<HashSet<int>>> groupRepository,
            IGetRepositoryWithMaybe<DisplayModel<IFilterProvider>> filtersRepository,
            IGetRepositoryWithCategory<IFilterBy<Element, Parameter, object>> parameterFiltersRepository,
            IProvider<Document> documentProvider, IProvider<View> viewProvider)
        {
            GroupRepository = groupRepository;
            FiltersRepository = filtersRepository;
            ParameterFiltersRepository = parameterFiltersRepository;
            DocumentProvider = documentProvider;
            ViewProvider = viewProvider;
        }

        public IGetRepositoryWithCategoryAndId<DisplayModel<HashSet<int>>> GroupRepository { get; }

        public IGetRepositoryWithMaybe<DisplayModel<IFilterProvider>> FiltersRepository { get; }

        public IGetRepositoryWithCategory<IFilterBy<Element, Parameter, object>> ParameterFiltersRepository { get; }

        public IProvider<Document> DocumentProvider { get; }

        public IProvider<View> ViewProvider { get; }

        public ElementMeasureBuilder Create(MeasureConfiguration configuration) => new ElementMeasureBuilder(configuration);
    }
}
