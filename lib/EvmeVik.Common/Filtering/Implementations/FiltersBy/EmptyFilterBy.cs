using EvmeVik.Common.Filtering.Interfaces;

namespace EvmeVik.Common.Filtering.Implementations.FiltersBy
{
    /// <summary>
    /// The "no filter" choice offered first in filter lists.
    /// </summary>
    public class EmptyFilterBy<T, TBy> : IFilterBy<T, TBy, object>
    {
        public string Name { get; set; } = "<None>";
        public string Guid { get; set; } = "00000000-0000-0000-0000-000000000000";
    }
}
