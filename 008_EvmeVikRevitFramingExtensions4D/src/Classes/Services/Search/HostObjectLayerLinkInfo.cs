using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Services.Search;

/// <summary>
/// One layer of a host type and the framing layer type a frame is built on it as.
/// </summary>
public class HostObjectLayerLinkInfo
{
    public FrameLayerType FramingLayerType { get; set; }

    public HostObjectLayerInfo Layer { get; set; }

    /// <summary>
    /// The layer as the host type holds it.
    /// </summary>
    public HostObjectLayerInfo FindInType(HostObjAttributes hostType)
    {
        return Layer;
    }
}
