using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Services.Search;

/// <summary>
/// A host type and the framing layer types its layers are framed as.
/// </summary>
public class HostObjectAttrbutesAndLayerInfo
{
    public List<HostObjectLayerLinkInfo> LayerInfo { get; set; } = new List<HostObjectLayerLinkInfo>();

    /// <summary>
    /// The links of the type's layers as the given frames hold them; with no frames given, as the
    /// frames stored on the type's hosts in its document hold them. One link per layer and
    /// framing layer type.
    /// </summary>
    public static HostObjectAttrbutesAndLayerInfo GetHostObjectLinkInfoUpdatedLightweightVersion(HostObjAttributes hostType, List<TotalFrame> frames)
    {
        frames ??= new FilteredElementCollector(hostType.Document).OfClass(typeof(HostObject)).Cast<HostObject>()
            .Where(x => x.GetTypeId() == hostType.Id)
            .SelectMany(TotalFrame.ReadFrom).ToList();

        var info = new HostObjectAttrbutesAndLayerInfo();
        foreach (var frame in frames.Where(x => x.LayerInfo?.MainLayer != null))
        {
            if (!info.LayerInfo.Any(x => x.FramingLayerType == frame.LayerType && x.Layer.Number == frame.LayerInfo.MainLayer.Number))
                info.LayerInfo.Add(new HostObjectLayerLinkInfo { FramingLayerType = frame.LayerType, Layer = frame.LayerInfo.MainLayer });
        }
        return info;
    }
}
