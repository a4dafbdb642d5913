using System.Collections.Generic;
using System.Windows;
using EvmeVik.Common.BooleanOperations;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Common.Filtering.Model
{
    /// <summary>
    /// One filter row being edited: the filter chosen among AvailableFilters, its criteria, the
    /// search term and the boolean operation joining it to the row before. Choosing a filter
    /// offers its criterias and selects the first one.
    /// </summary>
    public class FilterVmModel<T, TBy, TValue> : BindableBase
    {
        private List<IFilterBy<T, TBy, TValue>> _availableFilters = new List<IFilterBy<T, TBy, TValue>>();
        private IFilterBy<T, TBy, TValue> _currentFilter;
        private List<ICriteriaComparer<TValue>> _availableCriterias = new List<ICriteriaComparer<TValue>>();
        private ICriteriaComparer<TValue> _currentCriteria;
        private string _currentSearchTerm;
        private BooleanOperation _currentBooleanOperation;
        // Kept as its number so that the model also loads where WPF is missing; only the
        // property below names the WPF type.
        private int _booleanOperationVisibility;

        public List<IFilterBy<T, TBy, TValue>> AvailableFilters
        {
            get => _availableFilters;
            set => SetProperty(ref _availableFilters, value);
        }

        public IFilterBy<T, TBy, TValue> CurrentFilter
        {
            get => _currentFilter;
            set
            {
                if (!SetProperty(ref _currentFilter, value))
                    return;
                AvailableCriterias = value?.AvailableCriterias ?? new List<ICriteriaComparer<TValue>>();
                CurrentCriteria = AvailableCriterias.Count > 0 ? AvailableCriterias[0] : null;
            }
        }

        public List<ICriteriaComparer<TValue>> AvailableCriterias
        {
            get => _availableCriterias;
            private set => SetProperty(ref _availableCriterias, value);
        }

        public ICriteriaComparer<TValue> CurrentCriteria
        {
            get => _currentCriteria;
            set => SetProperty(ref _currentCriteria, value);
        }

        public string CurrentSearchTerm
        {
            get => _currentSearchTerm;
            set => SetProperty(ref _currentSearchTerm, value);
        }

        public BooleanOperation CurrentBooleanOperation
        {
            get => _currentBooleanOperation;
            set => SetProperty(ref _currentBooleanOperation, value);
        }

        public Visibility BooleanOperationVisibility
        {
            get => (Visibility)_booleanOperationVisibility;
            set => SetProperty(ref _booleanOperationVisibility, (int)value);
        }
    }
}
