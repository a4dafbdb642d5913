using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Views.Tag;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ViewManagement.VisibilityByLayer
{
    /// <summary>
    /// Which elements a layer's workshop view shows: a frame member only when it lies in a frame of
    /// the view's layer; everything else, and everything in views of all layers or of the model.
    /// </summary>
    public static class AssemblyViewLayerElementVisibilityFactory
    {
        public static Func<View, Element, bool> Create(AssemblyAndFramesInAssembly assemblyAndFrames)
        {
            var hosts = assemblyAndFrames.FrameHostAndFrames;
            var doc = hosts.First().FrameHost.Document;
            var frameMemberIds = new HashSet<ElementId>(assemblyAndFrames.GetAllFrameBeams(doc).Select(x => x.Id));
            var filters = new Dictionary<ElementId, FilterOnlyCurrentLayerElementsMultiHost>();
            return (view, element) =>
            {
                var layer = AssemblyViewConfigItem.GetLayerType(view);
                if (layer == FrameLayerType.INVALID || layer == FrameLayerType.Model || !frameMemberIds.Contains(element.Id))
                    return true;
                if (!filters.TryGetValue(view.Id, out var filter))
                    filters[view.Id] = filter = new FilterOnlyCurrentLayerElementsMultiHost(hosts, view, null);
                return filter.Passes(element);
            };
        }
    }
}
