using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using EvmeVik.Revit.FramingExtensions4D.Classes.Services.Search;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using Ac.Revit.Framing4D.UI.ViewModels.FrameHostTypes;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Views.Tag;

/// <summary>
/// Lets an element pass only when it lies in a frame of the host whose layer matches the layer type
/// of the view.
/// </summary>
public class FilterOnlyCurrentLayerElements
{
    private readonly WallAndFrames _hostWithFrames;

    // all frames of same layer of host
    private readonly List<TotalFrame> _allowedFrames = new List<TotalFrame>();

    public FilterOnlyCurrentLayerElements(WallAndFrames hostWithFrames, View v, AssemblyViewConfigItem config)
    {
        _hostWithFrames = hostWithFrames;
        Init(v, config);
    }

    private void Init(View v, AssemblyViewConfigItem config)
    {
        var layer = AssemblyViewConfigItem.GetLayerType(v);
        var host = _hostWithFrames.FrameHost.ParentHost.GetHostObjectType();
        var hostInfo = HostObjectAttrbutesAndLayerInfo.GetHostObjectLinkInfoUpdatedLightweightVersion(host,  null);

        var apropriateLayers = hostInfo.LayerInfo.FindAll(x => x.FramingLayerType == layer);
        // The Model layer type means all layers are allowed.
        if (layer == FrameLayerType.Model) apropriateLayers = hostInfo.LayerInfo;
        if (layer == FrameLayerType.Model) apropriateLayers = hostInfo.LayerInfo;

        foreach (var layer0 in apropriateLayers.Select(x => x.FindInType(host)).ToList())
        {
            var frames = _hostWithFrames.Frames.FindAll(x =>
                LayerComparer.IsEqual(_hostWithFrames.FrameHost.Document, x.LayerInfo, layer0));
            _allowedFrames.AddRange(frames);
        }
    }

    public bool Passes(Element element)
    {
        try
        {
            // If the check throws, the element passes rather than being dropped from tagging.
            return _allowedFrames.Any(x => SearchInFrameUtils.IsFrameContainingElement(x, element));
        }
        catch
        {
            
        }

        return true;
    }
}

/// <summary>
/// An element passes if any host's filter accepts it. With no hosts it never passes, unless the
/// check throws.
/// </summary>
public class FilterOnlyCurrentLayerElementsMultiHost
{
    private readonly List< FilterOnlyCurrentLayerElements> _filters;

    public FilterOnlyCurrentLayerElementsMultiHost(List<WallAndFrames> hostsAndFrames, View v, AssemblyViewConfigItem config)
    {
        _filters = new List<FilterOnlyCurrentLayerElements>();

        if (hostsAndFrames != null)
        {

            foreach (var hostAndFrame in hostsAndFrames)
            {
                _filters.Add(new FilterOnlyCurrentLayerElements(hostAndFrame, v, config ));
            }
        }
        
        
    }

    public bool Passes(Element element)
    {
        try
        {
            return _filters.Any(x => x.Passes(element));
        }
        catch
        {

        }
        return true;
    }
}
