/*
 * Gives makeshift-assembly view controllers a shared way to find and stamp the section views tied
 * to a host element. Every lookup reads one grouping of the document's section views by host,
 * built on first use and kept for the instance's life. An optional override element, when set,
 * replaces the host both when views are looked up and when a section is stamped.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Ac.Mui;
using EvmeVik.CollectionExtensions;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly
{
    public class DetailViewMakeshiftAssemblyControllerBase
    {
        protected readonly UIDocument UiDoc;
        
        private Dictionary<string, List<ViewSection>> _groupedMakeshiftViews;
        
        protected Element ElementForPersistance;
        protected Dictionary<string, List<ViewSection>> GroupedMakeshiftViews
        {
            get
            {
                // Built only once per instance, so view changes made in the document after the
                // first access are not reflected here.
                if (_groupedMakeshiftViews == null)
                {
                    _groupedMakeshiftViews =
                        DetailViewMakeshiftAssemblyUtils.GroupMakeshiftViewsByHost(UiDoc.Document);
                }

                return _groupedMakeshiftViews;
            }
        }

        public DetailViewMakeshiftAssemblyControllerBase(UIDocument uiDoc)
        {
            UiDoc = uiDoc;
        }

        public void SetMainElementForLinkBetweenViewAndElement(Element elementForPersistance)
        {
            ElementForPersistance = elementForPersistance;
        }

        /// <summary>
        /// With an override element set and useThisHost false, the override's views are returned
        /// and host is ignored; useThisHost true always looks up host itself.
        /// </summary>
        public List<View> GetAllViewsOfHost(Element host, bool useThisHost = false)
        {
            return ElementForPersistance != null && !useThisHost
                ? DetailViewMakeshiftAssemblyUtils.GetHostViews(GroupedMakeshiftViews, ElementForPersistance)
                : DetailViewMakeshiftAssemblyUtils.GetHostViews(GroupedMakeshiftViews, host);
        }

        protected void PersistLinkBetweenViewAndElement(Element host, ViewSection section)
        {
            // Stamps the section with the UniqueId of the same element that GetAllViewsOfHost
            // would look up by default, so stamping and lookup agree.
            if (ElementForPersistance != null)
            {
                var info = new MakeshiftAssemblyIdentity(ElementForPersistance.UniqueId);
                info.PersistOn(section);
                
            }
            else
            {
                var info = new MakeshiftAssemblyIdentity(host.UniqueId);
                info.PersistOn(section);
            }
        }
    }
}
