using EvmeVik.CommonControls.Filtering.Implementations.Persistance;

using EvmeVik.Common.Filtering.Model;
using EvmeVik.CommonControls.Filtering.Implementations.FiltersBy;
using EvmeVik.CommonControls.Filtering.Implementations.FiltersBy.ElementFilterBy;

using Autodesk.Revit.DB;

using EvmeVik.Common.Filtering.Implementations.FiltersBy;
using EvmeVik.Common.Filtering.Implementations.CriteriaComparers;
using EvmeVik.Common.Filtering.Implementations.StringValueConverters;
using EvmeVik.Common.Filtering.Interfaces;

using System.Collections.Generic;
using System.Linq;
using System.Windows;

using EvmeVik.Common.BooleanOperations;
using EvmeVik.CommonControls.Filtering.Interfaces;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance.Api;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.FilterTypes
{
    /// <summary>
    /// Filter view model over element type parameters. The empty filter stands for "no filter".
    /// </summary>
    public class FilterTypesViewModel : FilterVmModel<Element, Parameter, object>
    {

        public FilterTypesViewModel()
        {
        }

        public static FilterTypesViewModel GetDemoModel(Document doc, 
            List<Parameter> allTypeParameters,
            PersistedFilterWithBooleanOperation filter,
            bool booleanOperationIsVisible)
        {
            var demoModel = new FilterTypesViewModel();

            // create the default filter, this represents no filter
            var defaultFilter = new EmptyFilterBy<Element, Parameter>();

            // The empty filter is added before the parameter filters, but ProvideParameterFilters
            // then sorts by name, so its position is not kept.
            demoModel.AvailableFilters.Add(defaultFilter);

            // add parameter filters
            ProvideParameterFilters(demoModel, doc, allTypeParameters);
                
            // set the initial filter
            demoModel.CurrentFilter = defaultFilter;


            // use the persisted instance of the application configuration to initialize the 
            // demo with old values
            FillFilterFields(demoModel, filter, booleanOperationIsVisible);

            return demoModel;
        }

        public static FilterTypesViewModel GetFilterModel(List<IFilterBy<Element, Parameter, object>> availableFilters,
        PersistedFilterWithBooleanOperation filter,
        bool booleanOperationIsVisible)
        {
            var demoModel = new FilterTypesViewModel();

            // create the default filter, this represents no filter
            var defaultFilter = new EmptyFilterBy<Element, Parameter>();

            // The caller's list is used directly, so adding the empty filter also changes the
            // caller's list.
            demoModel.AvailableFilters = availableFilters;

            demoModel.AvailableFilters.Add(defaultFilter);

            // set the initial filter
            demoModel.CurrentFilter = defaultFilter;


            // use the persisted instance of the application configuration to initialize the 
            // demo with old values
            FillFilterFields(demoModel, filter, booleanOperationIsVisible);






            return demoModel;
        }

        /// <summary>
        /// The last filter and criteria are restored by Guid. If no Guid matches, Find returns null
        /// and CurrentFilter is cleared.
        /// </summary>
        public static void FillFilterFields(FilterTypesViewModel demoModel, PersistedFilterWithBooleanOperation filter, bool booleanOperationIsVisible)
        {
            // set the last filter
            demoModel.CurrentFilter = demoModel.AvailableFilters.Find(x => x.Guid == filter.FilterByGuid);
            // set the last criteria
            demoModel.CurrentCriteria = demoModel.AvailableCriterias.Find(x => x.Guid == filter.FilterCriteriaGuid);

            // set the last search term
            // note: the search term must be set after the filter has been selected, otherwise the filter might not 
            // correctly save the input in its search value converter


            string searchTerm = filter.Criteria;
            // if the search value is a typed object, we must first convert it to string
            // to correctly display on the user interface
            if (filter.CriteriaApi != null)
            {

                // If there is no current filter or no converter, the search term becomes null
                // instead of the stored text.
                searchTerm = demoModel.CurrentFilter?.CriteriaValueConverterFromApi?.Convert(filter.CriteriaApi, true)
                    .ToString();
            }

            // finally, set the criteria
            demoModel.CurrentSearchTerm = searchTerm;
            // and the boolean operation:
            demoModel.CurrentBooleanOperation = filter.BooleanOperation;
            // Only hides the operation. A visible flag never resets a Collapsed state set earlier.
            if (!booleanOperationIsVisible)
                demoModel.BooleanOperationVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Parameters that cannot be filtered are skipped. The result replaces AvailableFilters
        /// with a new list sorted by name.
        /// </summary>
        public static void ProvideParameterFilters(FilterVmModel<Element, Parameter, object> viewModel, Document doc, List<Parameter> allTypeParameters)
        {

            foreach (Parameter parameter in allTypeParameters)
            {
                if (ElementFilterByFactory.IsValidParameterForFiltering(parameter))
                    viewModel.AvailableFilters.Add(ElementFilterByFactory.GetParameterFilter(parameter, doc, false));
            }

            
            viewModel.AvailableFilters = viewModel.AvailableFilters.OrderBy(x => x.Name).ToList();
        }
    }
}
