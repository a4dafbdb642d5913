/*
 * Builds dimensions, tags and per-layer visibility for makeshift-assembly section views of a
 * framed host, reusing the base class's document and view grouping. DimensionAndTagViews first
 * collects the host's frame beams and a wider member set, then hands both, with the caller's
 * transaction, to the shared view dimension updater. Visibility and tagging both wrap the host and
 * frames in an assembly wrapper whose first argument is null. A small helper derives a view-name
 * prefix from an element's mark.
 */
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.ElementUtils;
using EvmeVik.ElementUtils.PartUtilities;
using EvmeVik.Revit.Extentions;
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Utils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Views.Dimensions;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ViewManagement.VisibilityByLayer;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;
using Ac.ProgressBar;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly
{
    public class DetailViewMakeshiftAssemblyCreator : DetailViewMakeshiftAssemblyControllerBase
    {
        public DetailViewMakeshiftAssemblyCreator(UIDocument uiDoc) : base(uiDoc)
        {
        }

        private void SetVisibilityByLayer(
            WallAndFrames hostAndFrames,
            AssemblyViewConfig assemblyConfig,
            List<View> createdViews)
        {
            EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Utils.ViewSectionHidingUtils
                .HideViewsInAllAssemblyViews(
                    assemblyConfig,
                    UiDoc.Document,
                    createdViews,
                    AssemblyViewLayerElementVisibilityFactory.Create(new AssemblyAndFramesInAssembly(null,
                        hostAndFrames)));
        }
        
        public static void DimensionAndTagViews<T>(
            WallAndFrames hostAndFrames,
            Classes.Framing.FramingServices.FramingHost framingHost,
            DefaultWorkShopmanager conf,
            ISmartDimensionsAvailableParameterFilters documentParameterProvider,
            List<T> createdViews,
            Dictionary<FrameLayerType, List<TotalFrame>> fltFrames,
            Assembly.ISmartTags taggingManager,
            UIApplication uiApp,
            Transaction tr,
            bool calledFromUpdate = false)
            where T : View
        {
            // frames holds only the beams, while assemblyMembers, filled through the out
            // parameter, also carries the hosts and parts; the updater receives both.
            var frames = GetMakeshiftAssemblyMembers<T>(hostAndFrames, framingHost, out var assemblyMembers);
            // The transaction is passed through rather than opened here, so starting and
            // committing it stays with the caller; calledFromUpdate is forwarded unchanged.
            ViewDimensionsUpdater.CreateViewDimensionsAndTagging<T, FamilyInstance>(
                frames,
                assemblyMembers,
                conf,
                documentParameterProvider,
                createdViews,
                framingHost.Document,
                new AssemblyAndFramesInAssembly(null, hostAndFrames).FrameHostAndFrames,
                uiApp,
                taggingManager,
                tr,
                calledFromUpdate);
        }
        
        private static List<FamilyInstance> GetMakeshiftAssemblyMembers<T>(
            WallAndFrames hostAndFrames,
            EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices.FramingHost framingHost,
            out List<Element> assemblyMembers)
            where T : View
        {
            // Member order is beams, then parent host, then direct host when it differs, then the
            // direct host's parts. For a wall that is its own direct frame host, the Id check
            // keeps it from being added twice.
            var frames = hostAndFrames.GetAllFrameBeams(framingHost.Document);
            
            assemblyMembers = new List<Element>(frames);
            assemblyMembers.Add(framingHost.ParentHost);
            
            if (framingHost.ParentHost.Id != framingHost.DirectFrameHost.Id)
            {
                assemblyMembers.Add(framingHost.DirectFrameHost);
            }
            
            assemblyMembers.AddRange(PartUtilities.GetAllParts(framingHost.DirectFrameHost));
            
            return frames;
        }
        
        public static string GetViewNamePrefix(Element mainElement)
        {
            // The element mark plus an underscore, so a mark of W12 gives the prefix W12_.
            return $"{ParameterUtilsAc.GetMark(mainElement)}_";
        }
    }
}
