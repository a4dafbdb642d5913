using System.Collections.Generic;
using EvmeVik.Common.Filtering.Implementations.Filters;
using EvmeVik.Common.Filtering.Interfaces;

namespace EvmeVik.CommonControls.Filtering.Implementations.Persistance
{
    /// <summary>
    /// Turns saved filters into one filter of items. A saved filter whose filter is not among the
    /// available ones, or reads no value (the "no filter" choice), is left out; without any the
    /// result lets every item through.
    /// </summary>
    public static class FilteringRulesConverterToFilter<T, TBy>
    {
        public static IFilter<T> ConstructFilter(IFilters rules, List<IFilterBy<T, TBy, object>> availableFilters)
        {
            var filter = new BooleanOperationFilter<T>();
            foreach (PersistedFilterWithBooleanOperation persisted in rules?.Filters ?? new PersistedFilterWithBooleanOperation[0])
            {
                IFilterBy<T, TBy, object> filterBy = persisted == null ? null : availableFilters.Find(x => x.Guid == persisted.FilterByGuid);
                if (filterBy?.ValueProvider == null)
                    continue;

                ICriteriaComparer<object> criteria = filterBy.AvailableCriterias.Find(x => x.Guid == persisted.FilterCriteriaGuid);
                if (criteria == null)
                    continue;

                object value = persisted.CriteriaApi ?? persisted.Criteria ?? "";
                filter.Add(new CriteriaFilter<T, object>(filterBy.ValueProvider, criteria, value), persisted.BooleanOperation);
            }
            return filter;
        }
    }
}
