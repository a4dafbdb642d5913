using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Common.Model;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels
{
    /// <summary>
    /// The element filters of a rule: the saved filters to choose from and the parameter filters
    /// of the rule's category.
    /// </summary>
    public class FilteringViewModel : BindableBase
    {
        private TypesFilterInstance _filters;
        private List<IFilterBy<Element, Parameter, object>> _availableParameterFilters = new List<IFilterBy<Element, Parameter, object>>();

        public FilteringViewModel(IGetRepositoryWithMaybe<DisplayModel> filtersRepository)
        {
            Filters = filtersRepository.Get();
        }

        public List<DisplayModel> Filters { get; }

        public TypesFilterInstance FilteringConfig
        {
            get => _filters;
            private set => SetProperty(ref _filters, value);
        }

        public List<IFilterBy<Element, Parameter, object>> AvailableParameterFilters
        {
            get => _availableParameterFilters;
            private set => SetProperty(ref _availableParameterFilters, value);
        }

        /// <summary>
        /// Shows the filters of another rule; the parameter filters offered are the category's.
        /// </summary>
        public void ChangeFilteringConfig(TypesFilterInstance filteringConfig,
            IGetRepositoryWithCategory<IFilterBy<Element, Parameter, object>> availableParameterFiltersRepository,
            TypesFilterInstance filters, int category)
        {
            AvailableParameterFilters = availableParameterFiltersRepository.GetForCatagory(category);
            FilteringConfig = filteringConfig ?? filters;
        }
    }
}
