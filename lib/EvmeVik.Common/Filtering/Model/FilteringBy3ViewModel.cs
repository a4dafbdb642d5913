using System.Collections.Generic;
using System.Linq;
using EvmeVik.Common.Filtering.Implementations.FiltersBy;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Common.Filtering.Model
{
    /// <summary>
    /// The three filter rows of the three-filter dialog.
    /// </summary>
    public class FilteringBy3ViewModel<T, TBy, TValue> : BindableBase
    {
        public FilterVmModel<T, TBy, TValue> Filter1 { get; set; } = new FilterVmModel<T, TBy, TValue>();
        public FilterVmModel<T, TBy, TValue> Filter2 { get; set; } = new FilterVmModel<T, TBy, TValue>();
        public FilterVmModel<T, TBy, TValue> Filter3 { get; set; } = new FilterVmModel<T, TBy, TValue>();

        /// <summary>
        /// Each row offers the given filters in its own list and starts on the "no filter" choice
        /// when the list holds it, else on none.
        /// </summary>
        public static FilteringBy3ViewModel<T, TBy, TValue> ConstructFilteringViewModel(List<IFilterBy<T, TBy, TValue>> availableFilters)
        {
            var viewModel = new FilteringBy3ViewModel<T, TBy, TValue>();
            string emptyGuid = new EmptyFilterBy<T, TBy>().Guid;
            foreach (var filter in new[] { viewModel.Filter1, viewModel.Filter2, viewModel.Filter3 })
            {
                filter.AvailableFilters = availableFilters.ToList();
                filter.CurrentFilter = availableFilters.Find(x => x.Guid == emptyGuid);
            }
            return viewModel;
        }
    }
}
