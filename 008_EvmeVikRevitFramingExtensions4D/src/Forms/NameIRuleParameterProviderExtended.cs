using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.WPFStyles.Base;
using EvmeVik.Revit.WPFStyles.ObservableCollections;

namespace EvmeVik.Revit.FramingExtensions4D.Forms
{
    /// <summary>
    /// One node of the framing configuration tree: its caption, TAG (the page it shows), tree
    /// picture, visibility, and the settings (rule parameters) the page edits.
    /// </summary>
    public class NameIRuleParameterProviderExtended : BindableBase
    {
        private string _name;
        private string _imageResourceName;
        private bool _isVisible = true;

        public string TAG { get; set; }

        public string Name { get => _name; set => SetProperty(ref _name, value); }

        public string ImageResourceName { get => _imageResourceName; set => SetProperty(ref _imageResourceName, value); }

        public bool IsVisible { get => _isVisible; set => SetProperty(ref _isVisible, value); }

        public ObservableCollectionEx<IRuleParameterExtendedProvider> RuleParamProvider { get; set; }
    }
}
