/*
 * Describes a layer's function, number, material and thickness, the last held as text.
 */
namespace EvmeVik.Revit.FramingExtensions4D.Frame.Layers
{
    public interface IHostObjectLayerInfo
    {
        string Function { get; set; }

        int Number { get; set; }

        string Material { get; set; }

        string Thickness { get; set; }
    }
}
