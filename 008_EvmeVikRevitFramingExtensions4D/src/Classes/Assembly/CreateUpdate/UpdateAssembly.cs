using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Utils;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.CustomViews;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ViewManagement.VisibilityByLayer;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate
{
    /// <summary>
    /// The steps that bring existing workshop views of a host or assembly into line with the
    /// configuration before missing views are made.
    /// </summary>
    public static class UpdateAssembly
    {
        /// <summary>
        /// The host's frames by their layer type.
        /// </summary>
        public static Dictionary<FrameLayerType, List<TotalFrame>> GetLayerTypeToFramesBinding(WallAndFrames hostAndFrames)
        {
            return hostAndFrames.Frames.GroupBy(x => x.LayerType).ToDictionary(g => g.Key, g => g.ToList());
        }

        /// <summary>
        /// Deletes the schedules among the views and takes them out of the list.
        /// </summary>
        public static void DeleteSchedules(List<View> views)
        {
            var schedules = views.OfType<ViewSchedule>().ToList();
            if (schedules.Any())
                DocumentUtils.Delete(schedules, schedules[0].Document);
            views.RemoveAll(x => x is ViewSchedule);
        }

        /// <summary>
        /// Deletes the dimensions and tags drawn in the views; with a configuration, only in the
        /// views it has an item for.
        /// </summary>
        public static void DeleteDimensionsAndTags(List<View> views, Document doc, AssemblyViewConfig config = null)
        {
            var annotations = views.Where(v => config == null || config.GetViewParameters(v) != null)
                .SelectMany(v => new FilteredElementCollector(doc, v.Id).OwnedByView(v.Id).ToElements())
                .Where(e => e is Dimension || e is IndependentTag).ToList();
            DocumentUtils.Delete(annotations, doc);
        }

        /// <summary>
        /// Deletes the views the configuration no longer wants (no item, the item makes no view
        /// of this kind, or the host has no frames of its layer) and applies their item to the
        /// others.
        /// </summary>
        public static void DeleteNotNeededViewsUpdateExistingByConfig(ref List<View> views, AssemblyViewConfig config, Dictionary<FrameLayerType, List<TotalFrame>> layerFrames,
            Document doc, WorkshopViewType viewType, AssemblyData assemblyData, string viewNamePrefix, Action<AssemblyViewConfigItem, View, AssemblyViewConfig, bool> setViewByConfig)
        {
            for (int i = views.Count - 1; i >= 0; i--)
            {
                var item = config.GetViewParameters(views[i]);
                if (item == null || !item.IsCreateViewOrCreateFreeView(viewType) || !FrameAssemblyUtilities.IsCreateView(item, layerFrames, viewType))
                {
                    DocumentUtils.DeleteElement(doc, views[i]);
                    views.RemoveAt(i);
                }
                else
                {
                    setViewByConfig(item, views[i], config, true);
                }
            }
        }

        /// <summary>
        /// As DeleteNotNeededViewsUpdateExistingByConfig for the free views of an assembly.
        /// </summary>
        public static void ApplyViewSettingsAndDeleteNotNeeded(AssemblyInstance assembly, ref List<View> views, AssemblyViewConfig config,
            Action<AssemblyViewConfigItem, View, AssemblyViewConfig, AssemblyData, bool> setViewByConfig)
        {
            var assemblyData = new AssemblyData(assembly);
            for (int i = views.Count - 1; i >= 0; i--)
            {
                var item = config.GetViewParameters(views[i]);
                if (item == null || !item.IsCreateViewOrCreateFreeView(WorkshopViewType.FreeSectionView))
                {
                    DocumentUtils.DeleteElement(assembly.Document, views[i]);
                    views.RemoveAt(i);
                }
                else
                {
                    setViewByConfig(item, views[i], config, assemblyData, true);
                }
            }
        }

        /// <summary>
        /// Hides in each view what lies outside the frames of the view's layer.
        /// </summary>
        public static void ApplyVisibilityForViews(AssemblyAndFramesInAssembly assemblyAndFrames, AssemblyViewConfig config, Document doc, List<View> views)
        {
            ViewSectionHidingUtils.HideViewsInAllAssemblyViews(config, doc, views, AssemblyViewLayerElementVisibilityFactory.Create(assemblyAndFrames));
        }
    }
}
