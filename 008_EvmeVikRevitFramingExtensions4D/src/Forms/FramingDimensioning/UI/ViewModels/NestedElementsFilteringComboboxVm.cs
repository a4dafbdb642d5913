using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels
{
    /// <summary>
    /// Choice of how a rule treats shared nested elements.
    /// </summary>
    public class NestedElementsFilteringComboboxVm : BindableBase
    {
        private readonly NestedElementsConfig _config;
        private Visibility _visibility;

        public NestedElementsFilteringComboboxVm() : this(new NestedElementsConfig())
        {
        }

        public NestedElementsFilteringComboboxVm(NestedElementsConfig config)
        {
            _config = config;
        }

        public IEnumerable<NestedElementsFiltering> Options =>
            Enum.GetValues(typeof(NestedElementsFiltering)).Cast<NestedElementsFiltering>();

        public NestedElementsFiltering SelectedOption
        {
            get => _config.Filtering;
            set
            {
                _config.Filtering = value;
                OnPropertyChanged();
            }
        }

        public Visibility Visibility
        {
            get => _visibility;
            private set => SetProperty(ref _visibility, value);
        }

        public void SetVisibility(Visibility visibility) => Visibility = visibility;
    }
}
