using EvmeVik.Common.BooleanOperations;
using EvmeVik.Common.Filtering.Implementations.FiltersBy;
using EvmeVik.Common.Filtering.Model;

namespace EvmeVik.CommonControls.Filtering.Implementations.Persistance
{
    /// <summary>
    /// Moves a saved filter into a filter row of the dialog and back.
    /// </summary>
    public static class PersitedFilterWithBooleanOperationManager<T, TBy>
    {
        /// <summary>
        /// The row shows the saved filter and criteria (found by Guid, else none), the search
        /// term (a saved API value shown through the filter's converter) and the boolean
        /// operation. Without a saved filter the row goes back to "no filter" when it offers it.
        /// </summary>
        public static void SetValuesByConfig(FilterVmModel<T, TBy, object> filterVm, PersistedFilterWithBooleanOperation filter)
        {
            if (filter == null)
            {
                string emptyGuid = new EmptyFilterBy<T, TBy>().Guid;
                filterVm.CurrentFilter = filterVm.AvailableFilters.Find(x => x.Guid == emptyGuid);
                filterVm.CurrentSearchTerm = null;
                filterVm.CurrentBooleanOperation = BooleanOperation.And;
                return;
            }

            filterVm.CurrentFilter = filterVm.AvailableFilters.Find(x => x.Guid == filter.FilterByGuid);
            filterVm.CurrentCriteria = filterVm.AvailableCriterias.Find(x => x.Guid == filter.FilterCriteriaGuid);
            string searchTerm = filter.Criteria;
            if (filter.CriteriaApi != null && filterVm.CurrentFilter?.CriteriaValueConverterFromApi != null)
                searchTerm = filterVm.CurrentFilter.CriteriaValueConverterFromApi.Convert(filter.CriteriaApi, true)?.ToString();
            filterVm.CurrentSearchTerm = searchTerm;
            filterVm.CurrentBooleanOperation = filter.BooleanOperation;
        }

        /// <summary>
        /// The row as a saved filter; a search term the filter turns into a non-text API value
        /// (a number) is kept as CriteriaApi too.
        /// </summary>
        public static PersistedFilterWithBooleanOperation Convert(FilterVmModel<T, TBy, object> filterVm)
        {
            object apiValue = filterVm.CurrentFilter?.CriteriaValueConverterFromApi?.Convert(filterVm.CurrentSearchTerm, false);
            return new PersistedFilterWithBooleanOperation
            {
                FilterByGuid = filterVm.CurrentFilter?.Guid,
                FilterCriteriaGuid = filterVm.CurrentCriteria?.Guid,
                Criteria = filterVm.CurrentSearchTerm,
                CriteriaApi = apiValue is string ? null : apiValue,
                BooleanOperation = filterVm.CurrentBooleanOperation
            };
        }
    }
}
