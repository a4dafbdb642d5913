/*
 * Restricts tagging in a workshop view to elements that belong to frames on the view's layer.
 * FilterOnlyCurrentLayerElements builds, once per host, the list of frames lying on layers of the
 * view's layer type and tests an element against them. The multi-host class combines one such
 * filter per host and lets an element through when any of them accepts it.
 * TagOnlyCurrentLayerElements applies the combined filter to a member list or uses it to place
 * tags, and also offers a visibility-and-volume filter used on the truss path.
 */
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
        // The layer type comes from the view and the layer list from the host's type, so a host
        // with no layer of that type yields no allowed frames.
        var layer = AssemblyViewConfigItem.GetLayerType(v);
        var host = _hostWithFrames.FrameHost.ParentHost.GetHostObjectType();
        var hostInfo = HostObjectAttrbutesAndLayerInfo.GetHostObjectLinkInfoUpdatedLightweightVersion(host,  null);

        var apropriateLayers = hostInfo.LayerInfo.FindAll(x => x.FramingLayerType == layer);
        // The Model layer type and INVALID ("All Layers") mean all layers are allowed.
        if (layer == FrameLayerType.Model) apropriateLayers = hostInfo.LayerInfo;
        if (layer == FrameLayerType.INVALID) apropriateLayers = hostInfo.LayerInfo;

        // Each chosen layer description is resolved against the host type, and the frames whose
        // layer info matches it in the host's document are collected.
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
            // An element that no allowed frame contains fails, while an exception during the
            // search lets it pass.
            return _allowedFrames.Any(x => SearchInFrameUtils.IsFrameContainingElement(x, element));
        }
        catch
        {
            
        }

        return true;
    }
}

public class FilterOnlyCurrentLayerElementsMultiHost
{
    private readonly List< FilterOnlyCurrentLayerElements> _filters;

    public FilterOnlyCurrentLayerElementsMultiHost(List<WallAndFrames> hostsAndFrames, View v, AssemblyViewConfigItem config)
    {
        _filters = new List<FilterOnlyCurrentLayerElements>();

        // With a null host list no filters exist, so Passes returns false for every element.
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
            // Acceptance by the filter of any one host is enough.
            return _filters.Any(x => x.Passes(element));
        }
        catch
        {

        }
        return true;
    }
}

/// <summary>
/// Tags in a workshop view only the elements in frames of the view's layer, with the tag types
/// its configuration item names: framing members, parts and the other members each their own.
/// </summary>
public class TagOnlyCurrentLayerElements
{
    private readonly AssemblyViewConfig _config;
    private readonly FilterOnlyCurrentLayerElementsMultiHost _filter;

    public TagOnlyCurrentLayerElements(List<WallAndFrames> hostsWithFrames, AssemblyViewConfig config, View view)
    {
        _config = config;
        _filter = new FilterOnlyCurrentLayerElementsMultiHost(hostsWithFrames, view, config.GetViewParameters(view));
    }

    public List<Element> GetFilteredElements(List<Element> elements)
    {
        return elements.FindAll(_filter.Passes);
    }

    /// <summary>
    /// Tags each passing element visible in the view at its middle; an element whose kind has no
    /// tag type chosen stays untagged.
    /// </summary>
    public void CreateTagsByViewConfig<Y>(View view, List<Y> frameMembers, List<Element> assemblyMembers) where Y : Element
    {
        var item = _config.GetViewParameters(view);
        if (item == null)
            return;
        // These ids decide the tag type: a frame member gets the third template even when it is
        // also a part.
        var memberIds = new HashSet<ElementId>(frameMembers.Select(x => x.Id));
        // Collecting with the view's id gives only the elements visible in that view.
        var visible = new HashSet<ElementId>(new FilteredElementCollector(view.Document, view.Id).ToElementIds());
        // Visibility is checked first, and the layer filter then runs on the combined assembly and
        // frame members.
        foreach (var element in GetFilteredElements(assemblyMembers.Union(frameMembers).Where(x => visible.Contains(x.Id)).ToList()))
        {
            var tagType = memberIds.Contains(element.Id) ? item.TagTemplateThird
                : element.IsElementOfCategory(BuiltInCategory.OST_Parts) ? item.TagTemplateSecond
                : item.TagTemplate;
            var type = tagType.GetTemplate(view.Document);
            // The centre of the model bounding box is the tag point: a box from (0,0,0) to
            // (4,2,10) places the tag at (2,1,5).
            var box = element.get_BoundingBox(null);
            // A template not found in the document, or an element without a bounding box, is
            // skipped rather than failing the loop.
            if (type == null || box == null)
                continue;
            IndependentTag.Create(view.Document, type.Id, view.Id, new Reference(element), _config.TagWithLeaders, TagOrientation.Horizontal, (box.Min + box.Max) / 2);
        }
    }

    /// <summary>
    /// The elements the view shows (not hidden there) that have a volume.
    /// </summary>
    public static List<Element> FilterOutInvisibleAndZeroVolumeElementsInView(View view, List<Element> elements)
    {
        var visible = new HashSet<ElementId>(new FilteredElementCollector(view.Document, view.Id).ToElementIds());
        // An element must be both visible in the view and have volume to stay.
        return elements.FindAll(x => visible.Contains(x.Id) && x.IsNonZeroVolume());
    }
}
