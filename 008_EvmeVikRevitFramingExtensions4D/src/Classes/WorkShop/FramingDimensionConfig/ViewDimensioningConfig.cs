using System.Xml.Serialization;
using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.FramingDimensionConfig
{
    /// <summary>
    /// How one workshop view of a frame is dimensioned, and the picture its tab shows.
    /// </summary>
    public class ViewDimensioningConfig : BindableBase
    {
        private string _image;

        public DimensionViewGraphicsConfig ViewGraphicsConfig { get; set; } = new DimensionViewGraphicsConfig();

        [XmlIgnore]
        public string IMAGE { get => _image; set => SetProperty(ref _image, value); }
    }
}
