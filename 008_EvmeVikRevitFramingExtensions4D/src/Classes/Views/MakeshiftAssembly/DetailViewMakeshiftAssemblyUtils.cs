using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly.Model;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly
{
    /// <summary>
    /// Helpers of the makeshift assembly views (free section views made around a framed host):
    /// their view type, their names, and finding them by host.
    /// </summary>
    public static class DetailViewMakeshiftAssemblyUtils
    {
        /// <summary>
        /// The section view type the views are made with: the first "Detail View" type, else the
        /// first section type; invalid when the document has none.
        /// </summary>
        public static ElementId GetDetailViewTypeId(Document doc)
        {
            var sectionTypes = new FilteredElementCollector(doc).OfClass(typeof(ViewFamilyType)).Cast<ViewFamilyType>()
                .Where(x => x.ViewFamily == ViewFamily.Section || x.FamilyName == "Detail View").ToList();
            var detailType = sectionTypes.FirstOrDefault(x => x.FamilyName == "Detail View") ?? sectionTypes.FirstOrDefault();
            return detailType?.Id ?? ElementId.InvalidElementId;
        }

        /// <summary>
        /// The view name from the chosen parts in their order, joined by the separator; parts
        /// that give nothing are left out. customElementViewName stands in for the element mark,
        /// the assembly parts come from elementForPersistance when it is an assembly.
        /// </summary>
        public static string GetDetailViewName(DetailViewNameModel nameModel, Element mainElement, Element elementForPersistance, string viewName, string customElementViewName)
        {
            var assembly = elementForPersistance as AssemblyInstance;
            var parts = new List<string>();
            foreach (var item in nameModel.SelectedItems)
            {
                string part = null;
                switch (item.Parameter)
                {
                    case DetailViewNameParameterItemType.ElementMark:
                        part = customElementViewName ?? mainElement?.GetMark();
                        break;
                    case DetailViewNameParameterItemType.AssemblyMark:
                        part = assembly?.GetMark();
                        break;
                    case DetailViewNameParameterItemType.AssemblyName:
                        part = assembly?.AssemblyTypeName;
                        break;
                    case DetailViewNameParameterItemType.ViewName:
                        part = viewName;
                        break;
                }
                if (!string.IsNullOrWhiteSpace(part))
                {
                    parts.Add(part.Trim());
                }
            }
            return string.Join(nameModel.Separator, parts);
        }

        /// <summary>
        /// The makeshift views of the document by the unique id of the host each keeps; views
        /// without one are left out.
        /// </summary>
        public static Dictionary<string, List<ViewSection>> GroupMakeshiftViewsByHost(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(ViewSection)).Cast<ViewSection>()
                .Select(v => new { View = v, MakeshiftAssemblyIdentity.GetPersisted(v)?.Uid })
                .Where(x => !string.IsNullOrEmpty(x.Uid))
                .GroupBy(x => x.Uid)
                .ToDictionary(g => g.Key, g => g.Select(x => x.View).ToList());
        }

        /// <summary>
        /// The framed hosts of the selected (else picked) members or hosts, each with all its
        /// frames.
        /// </summary>
        public static List<WallAndFrames> GetFrameHosts(UIDocument uiDoc)
        {
            return FramedHostObjectSelectionManager.GetHostsAndFramesFromStudOrHost(uiDoc.Document, uiDoc, "", true);
        }

        /// <summary>
        /// The makeshift views of a host (by the unique id the views keep); none when it has
        /// none.
        /// </summary>
        public static List<View> GetHostViews(Dictionary<string, List<ViewSection>> groupedMakeshiftViews, Element host)
        {
            return host != null && groupedMakeshiftViews.TryGetValue(host.UniqueId, out var views)
                ? views.Cast<View>().ToList()
                : new List<View>();
        }
    }
}
