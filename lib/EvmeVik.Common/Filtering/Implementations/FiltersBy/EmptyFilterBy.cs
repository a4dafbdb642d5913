using System.Collections.Generic;
using EvmeVik.Common.DataConvertion;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Common.ValueProviders.Interfaces;

namespace EvmeVik.Common.Filtering.Implementations.FiltersBy
{
    /// <summary>
    /// The "no filter" choice offered first in filter lists. It reads no value and offers no
    /// criteria, so a filter set to it lets every item through.
    /// </summary>
    public class EmptyFilterBy<T, TBy> : IFilterBy<T, TBy, object>
    {
        public string Name { get; set; } = "<None>";
        public string Guid { get; set; } = "00000000-0000-0000-0000-000000000000";
        public IValueProvider<T, object> ValueProvider { get; set; }
        public List<ICriteriaComparer<object>> AvailableCriterias { get; } = new List<ICriteriaComparer<object>>();
        public IDataConverter CriteriaValueConverterFromApi => null;
    }
}
