using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.CustomViews;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Utils
{
    /// <summary>
    /// Assembly views the framing tools make beyond Revit's standard assembly views.
    /// </summary>
    public static class FrameAssemblyUtilities
    {
        /// <summary>
        /// A view of one layer is made only for a host with frames of that layer; views of all
        /// layers (INVALID) or of the model always.
        /// </summary>
        public static bool IsCreateView(IViewConfigItem item, Dictionary<FrameLayerType, List<TotalFrame>> layerFrames, WorkshopViewType viewType)
        {
            return item.LayerType == FrameLayerType.INVALID || item.LayerType == FrameLayerType.Model
                || (layerFrames != null && layerFrames.TryGetValue(item.LayerType, out var frames) && frames.Any());
        }

        /// <summary>
        /// A schedule of the assembly's framing members, made with the item's (schedule) template
        /// when it names one.
        /// </summary>
        public static ViewSchedule CreateSingleSchedule(Document doc, ElementId assId, AssemblyViewConfigItem config)
        {
            var template = config.ViewTemplate?.GetViewTemplate(doc) as ViewSchedule;
            return AssemblyViewUtils.CreateSingleCategorySchedule(doc, assId, new ElementId(BuiltInCategory.OST_StructuralFraming),
                template?.Id ?? ElementId.InvalidElementId, template != null);
        }
        /// <summary>
        /// The members of the host's frames as a framing assembly takes them: of all layers or of
        /// the frame layer only, and the members themselves or the innermost instances nested in
        /// them.
        /// </summary>
        public static List<Element> GetAllFrameElementsAsInFramingAssembly(FramingHost host, bool allLayers, bool lowestLevelSubcomponents)
        {
            var members = TotalFrame.ReadFrom(host.DirectFrameHost).Where(x => allLayers || x.LayerType == FrameLayerType.Frame)
                .SelectMany(x => x.GetAllFrameBeams(host.Document)).Cast<Element>().ToList();
            return lowestLevelSubcomponents ? members.GetAllLowestLevelSubcomonents() : members;
        }

        /// <summary>
        /// Adds to the elements the bars of the area and path reinforcements among them.
        /// </summary>
        public static void GetRebarsFromPathAndArea(List<Element> elements)
        {
            var systems = new HashSet<ElementId>(elements.Where(x => x is AreaReinforcement || x is PathReinforcement).Select(x => x.Id));
            if (systems.Count == 0)
                return;
            elements.AddRange(new FilteredElementCollector(elements[0].Document).OfClass(typeof(RebarInSystem)).Cast<RebarInSystem>()
                .Where(x => systems.Contains(x.SystemId)));
        }
    }
}
