using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ViewManagement.Rotate
{
    /// <summary>
    /// How a workshop section view is turned in its plane. Configurations saved before Rotate180
    /// existed wrote "-Rotate180" (MinusRotate180); it is read and then migrated to Rotate180.
    /// </summary>
    public enum ViewSectionRotation
    {
        None,
        Rotate90,
        Rotate180,
        Rotate90CounterClockwise,
        [XmlEnum("-Rotate180")]
        MinusRotate180,
    }
}
