/*
 * Adds tags and then dimensions to the assembly views of one assembly. Tagging runs only on
 * section views and takes one of two paths. With smart assemblies on and truss mode off, each view
 * is tagged by layer through TagOnlyCurrentLayerElements; otherwise, when a tagging manager is
 * given, the members are filtered by layer for each view and handed to that manager. Dimensions
 * are then created for every view passed in, section or not, from the assembly members without
 * layer filtering. Any exception ends the whole call silently and skips the remaining steps,
 * dimensions included.
 */
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;
using EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Views.Tag;
using EvmeVik.ElementUtils;
using Ac.Mui;
using Ac.ProgressBar;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Utilities.AppDomainUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Views.Dimensions;

public static class ViewDimensionsUpdater
{
    public static void CreateViewDimensionsAndTagging<T, Y>(List<Y> allBeams,
        List<Element> assemblyMembers, DefaultWorkShopmanager conf,  ISmartDimensionsAvailableParameterFilters documentParameterProvider,
        List<T> allViews, Document doc, List<WallAndFrames> hostWithFrames, UIApplication uiApp = null, ISmartTags taggingManager =null, Transaction tr = null, bool calledFromUpdateCommand = false) where T : View where Y : Element

    {
        try
        {
            // Only the exact string true turns on this filter, which drops zero-volume beams and
            // members before any tagging or dimensioning.
            if (ConfigAppDomain.GetValue("IsTrussTool", "false") == "true")
            {
                allBeams = allBeams.Where(x => x.IsNonZeroVolume()).ToList();
                assemblyMembers = assemblyMembers.Where(x => x.IsNonZeroVolume()).ToList();
            }
            
            var dconfigsAll = conf.AssemblyViewsConfig;
            var views = allViews.FindAll(x => AssemblyViewConfigItem.GetViewType(x).IsSectionView());

            if (GLOBAL_SETTINGS.IsSmartAssemblies && !GLOBAL_PARAMETERS.IsTruss)
            {
                int i = 1;
                foreach (T av in views)
                {
                    // The counter advances only while the progress window is shown, so for the
                    // first view the comment reads 1 of N.
                    if (Progress.IsShown)
                        Progress.SetComment(string.Format(Localization.GetString("globalMessageCreatingOneOfManyTags"),
                            (i++), (views.Count)));
                    new TagOnlyCurrentLayerElements(hostWithFrames, dconfigsAll, av).CreateTagsByViewConfig(av,
                       allBeams, assemblyMembers);
                }
            }
            else
            {
                if (taggingManager != null)
                {

                    // On update, the tags stored under SmartViewTags in each section view are
                    // deleted before any new ones are added; this step and the tagging call below
                    // both read uiApp, so it has to be set on this path.
                    if (calledFromUpdateCommand)
                    {
                        foreach (var view in views)
                        {
                            var vtags = ViewTags.GetViewTags(view, "SmartViewTags");
                            vtags.DeleteTags(uiApp.ActiveUIDocument.Document);
                        }
                    }

                    foreach (var view in views)
                    {
                        View vvv = null;
                        if ((vvv = view as View) != null)
                        {

                            var filteredAssemblMembers = new TagOnlyCurrentLayerElements(hostWithFrames, dconfigsAll, vvv)
                                .GetFilteredElements(assemblyMembers);

                            // Parts are taken from all assembly members, not from the
                            // layer-filtered list.
                            var assemblyheckMembers = assemblyMembers.FindAll(x => x.IsElementOfCategory(BuiltInCategory.OST_Parts));

                            // In truss mode the layer-filtered members are further cut to those
                            // visible in this view and having volume.
                            if (GLOBAL_PARAMETERS.IsTruss)
                            {
                                filteredAssemblMembers = TagOnlyCurrentLayerElements
                                .FilterOutInvisibleAndZeroVolumeElementsInView(vvv, filteredAssemblMembers);
                            }

                            taggingManager.AddSmartTagsFromViewConfig(
                            new List<View> { vvv }, dconfigsAll, tr, uiApp.ActiveUIDocument.Document, uiApp, filteredAssemblMembers, assemblyheckMembers);

                        }
                    }
                }
            }

            new FramingAssemblyDimensionManager<T>(new UIDocument(doc), allViews, assemblyMembers, dconfigsAll, documentParameterProvider)
                .CreateDimensions(null);
        }
        catch
        {
        }
    }
}
