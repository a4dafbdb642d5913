using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.MessageViewModels
{
    /// <summary>
    /// A text the user is asked for, starting from a given one.
    /// </summary>
    public class GetValueViewModel : BindableBase
    {
        private string _value;

        public GetValueViewModel(string value)
        {
            _value = value;
        }

        public string Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }
    }
}
