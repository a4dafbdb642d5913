using EvmeVik.Revit.WPFStyles.Base;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View
{
    /// <summary>
    /// Base of a settings group shown as one captioned block in a configuration tab: the caption and
    /// the keys of the two pictures (2D and 3D) the tab shows while the group is hovered. None of
    /// them is saved with the settings; InitDisplayAttributes sets them after loading.
    /// </summary>
    public class UiGroupCaption : BindableBase
    {
        private string _displayName;
        private string _displayImage;
        private string _displayImageSecondary;

        [XmlIgnore]
        public string DisplayName { get => _displayName; set => SetProperty(ref _displayName, value); }

        [XmlIgnore]
        public string DisplayImage { get => _displayImage; set => SetProperty(ref _displayImage, value); }

        [XmlIgnore]
        public string DisplayImageSecondary { get => _displayImageSecondary; set => SetProperty(ref _displayImageSecondary, value); }
    }
}
