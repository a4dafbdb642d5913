using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Services.Search;

/// <summary>
/// Compares the layer a frame is built on with a layer of a host type.
/// </summary>
public static class LayerComparer
{
    /// <summary>
    /// True when the frame's layer is the given layer: same place, function, material and
    /// thickness. A frame whose layer is no longer known matches none.
    /// </summary>
    public static bool IsEqual(Document doc, FrameLayerInfo frameLayer, HostObjectLayerInfo layer)
    {
        var main = frameLayer?.MainLayer;
        if (main == null || layer == null)
            return false;
        return main.Number == layer.Number && main.Function == layer.Function
            && main.Material == layer.Material && main.Thickness == layer.Thickness;
    }
}
