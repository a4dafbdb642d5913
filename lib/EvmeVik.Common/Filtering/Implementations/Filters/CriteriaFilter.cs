/*
 * Tests an item by reading its value through the value provider and asking the comparer whether it
 * matches the criteria value fixed at construction.
 */
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Common.ValueProviders.Interfaces;

namespace EvmeVik.Common.Filtering.Implementations.Filters
{
    /// <summary>
    /// Lets through the items whose value matches the criteria value.
    /// </summary>
    public class CriteriaFilter<T, TValue> : IFilter<T>
    {
        private readonly IValueProvider<T, TValue> _valueProvider;
        private readonly ICriteriaComparer<TValue> _criteria;
        private readonly TValue _criteriaValue;

        public CriteriaFilter(IValueProvider<T, TValue> valueProvider, ICriteriaComparer<TValue> criteria, TValue criteriaValue)
        {
            _valueProvider = valueProvider;
            _criteria = criteria;
            _criteriaValue = criteriaValue;
        }

        public bool Belongs(T item)
        {
            // The value is read anew for each item; the item's value goes first and the criteria
            // value second.
            return _criteria.Matches(_valueProvider.Provide(item), _criteriaValue);
        }
    }
}
