using System.Collections.Generic;
using EvmeVik.Common.DataConvertion;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Common.ValueProviders.Interfaces;

namespace EvmeVik.Common.Filtering.Implementations.FiltersBy
{
    /// <summary>
    /// A filter by a value that ValueProvider reads from each item, compared by one of
    /// AvailableCriterias.
    /// </summary>
    public class FilterBy<T, TBy, TValue> : IFilterBy<T, TBy, TValue>
    {
        public string Name { get; set; }
        public string Guid { get; set; }
        public IValueProvider<T, TValue> ValueProvider { get; set; }
        public List<ICriteriaComparer<TValue>> AvailableCriterias { get; set; } = new List<ICriteriaComparer<TValue>>();
        public IDataConverter CriteriaValueConverterFromApi { get; set; }
    }
}
