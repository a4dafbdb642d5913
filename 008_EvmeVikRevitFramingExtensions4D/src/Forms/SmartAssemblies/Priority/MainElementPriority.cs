using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority
{
    /// <summary>
    /// One side of the main element and whether common dimensioning shows it.
    /// </summary>
    public class MainElementPriority : BindableBase
    {
        private MainElementSide _side;
        private bool _isSelected;

        public MainElementSide Side { get => _side; set => SetProperty(ref _side, value); }

        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }
    }
}
