using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority
{
    /// <summary>
    /// One row of the dimensioning priority list: the kind of item, whether it is dimensioned at
    /// all, and whether it is the row selected in the list.
    /// </summary>
    public class DimensionPriorityItem : BindableBase
    {
        private DimensionableItemType _item;
        private bool _isEnabled = true;
        private bool _isSelected;

        public DimensionableItemType Item { get => _item; set => SetProperty(ref _item, value); }

        public bool IsEnabled { get => _isEnabled; set => SetProperty(ref _isEnabled, value); }

        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }
    }
}
