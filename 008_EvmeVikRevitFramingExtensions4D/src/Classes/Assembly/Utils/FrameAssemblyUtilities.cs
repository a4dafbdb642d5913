using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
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
    }
}
