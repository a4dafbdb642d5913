using System.Collections.Generic;
using EvmeVik.Common.DataConvertion;
using EvmeVik.Common.ValueProviders.Interfaces;

namespace EvmeVik.Common.Filtering.Interfaces
{
    /// <summary>
    /// A named filter of T items by a TBy property (for example an element by one of its
    /// parameters) holding a TValue. Guid identifies it in saved configurations. ValueProvider
    /// reads the value of an item, AvailableCriterias are the ways it can be compared, and
    /// CriteriaValueConverterFromApi turns the value the user typed into the API value and back.
    /// </summary>
    public interface IFilterBy<T, TBy, TValue>
    {
        string Name { get; }
        string Guid { get; }
        IValueProvider<T, TValue> ValueProvider { get; set; }
        List<ICriteriaComparer<TValue>> AvailableCriterias { get; }
        IDataConverter CriteriaValueConverterFromApi { get; }
    }
}
