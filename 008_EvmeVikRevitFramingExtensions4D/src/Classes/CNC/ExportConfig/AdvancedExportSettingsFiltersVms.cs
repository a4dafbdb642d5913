/*
 * Holds six filtering view models for the advanced export settings, plus the list of filters that
 * can be offered. Each view model starts as its own empty FilteringBy3ViewModel.
 * ConstructFilteringBy3ViewModel builds further ones from a given filter list.
 */
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Common.Filtering.Model;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    public class AdvancedExportSettingsFiltersVms
    {
        public List<IFilterBy<Element, Parameter, object>> AvailableStructuralFramingFilters {get;set;}

        public FilteringBy3ViewModel<Element, Parameter, object> ExteriorSheatingNailersFilteringVm { get; set; } = new FilteringBy3ViewModel<Element, Parameter, object>();
        public FilteringBy3ViewModel<Element, Parameter, object> InteriorSheatingNailersFilteringVm { get; set; } = new FilteringBy3ViewModel<Element, Parameter, object>();
        public FilteringBy3ViewModel<Element, Parameter, object> ExteriorSheatingFilteringVm { get; set; } = new FilteringBy3ViewModel<Element, Parameter, object>();
        public FilteringBy3ViewModel<Element, Parameter, object> InteriorSheatingFilteringVm { get; set; } = new FilteringBy3ViewModel<Element, Parameter, object>();
        public FilteringBy3ViewModel<Element, Parameter, object> RotatedPlatesNailingFilteringVm { get; set; } = new FilteringBy3ViewModel<Element, Parameter, object>();
        public FilteringBy3ViewModel<Element, Parameter, object> RotatedPlatesStudsNailingFilteringVm { get; set; } = new FilteringBy3ViewModel<Element, Parameter, object>();

        public FilteringBy3ViewModel<Element, Parameter, object> ConstructFilteringBy3ViewModel(List<IFilterBy<Element, Parameter, object>> availableFilters)
        {
            // The filters are passed as a new list, so later changes to that list inside the view
            // model do not change the caller's list. A null availableFilters throws.
            return FilteringBy3ViewModel<Element, Parameter, object>.ConstructFilteringViewModel(availableFilters.Select(x => x).ToList());
        }
    }
}
