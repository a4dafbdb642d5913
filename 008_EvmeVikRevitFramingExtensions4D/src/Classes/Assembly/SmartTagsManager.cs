using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Helpers;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly
{
    /// <summary>
    /// Places smart tags by the tagging setup (TaggingRepository) the view's configuration item
    /// names: each element the view shows is tagged by the first rule of its category that chose a
    /// tag type for the way the element lies in the view, with that detail's leader, orientation
    /// and preferred place.
    /// </summary>
    public class SmartTagsManager : ISmartTags
    {
        public void AddSmartTagsFromViewConfig(List<View> views, AssemblyViewConfig config, Transaction tr, Document doc, UIApplication uiApp, List<Element> elements, List<Element> parts)
        {
            var setups = TaggingRepository.GetRepository().Get();
            foreach (var view in views)
            {
                var guid = config.GetViewParameters(view)?.TaggingTemplate.TaggingGUID?.GUID;
                var setup = setups.FirstOrDefault(x => x.ID.ToString() == guid);
                if (setup == null)
                    continue;
                var visible = new HashSet<ElementId>(new FilteredElementCollector(doc, view.Id).ToElementIds());
                foreach (var element in elements.Concat(parts).Where(x => visible.Contains(x.Id)).GroupBy(x => x.Id).Select(x => x.First()))
                {
                    var viewType = ElementMeasurerGeneric.GetViewType(new ElementOrLinkedElement(element, doc), view);
                    var tag = setup.TaggingRules.Where(r => r.Category == element.Category?.Id.IntegerValue)
                        .Select(r => r.TaggingDetails?.FirstOrDefault(d => d.ViewType == viewType))
                        .Select(d => new { Details = d, Type = d == null ? null : GetTagType(doc, d.TaggingTemplate.TaggingGUID?.GUID) })
                        .FirstOrDefault(x => x.Type != null);
                    var box = element.get_BoundingBox(null);
                    if (tag == null || box == null)
                        continue;
                    IndependentTag.Create(doc, tag.Type.Id, view.Id, new Reference(element), tag.Details.LeaderConfig.TagWithLeader, tag.Details.TagOrientation,
                        GetTagPoint(box, view, tag.Details.PreferredPosition));
                }
            }
        }

        /// <summary>
        /// A tag type chosen by its unique id (as the rules offer them), or by its id (as the
        /// rules converted from the older tag families keep it).
        /// </summary>
        private static Element GetTagType(Document doc, string id)
        {
            if (string.IsNullOrEmpty(id) || id == "-1")
                return null;
            return doc.GetElement(id) ?? (int.TryParse(id, out var number) ? doc.GetElement(new ElementId(number)) : null);
        }

        /// <summary>
        /// The preferred place on the element's box as the view shows it: left, centre or right
        /// along the view, top, middle or bottom up it (by host counts as the middle).
        /// </summary>
        private static XYZ GetTagPoint(BoundingBoxXYZ box, View view, TagPreferredPosition position)
        {
            var half = (box.Max - box.Min) / 2;
            double Extent(XYZ d) => System.Math.Abs(d.X) * half.X + System.Math.Abs(d.Y) * half.Y + System.Math.Abs(d.Z) * half.Z;
            var right = position.Horizontal == TagginRulePositionHorizontal.Left ? -1 : position.Horizontal == TagginRulePositionHorizontal.Right ? 1 : 0;
            var up = position.Vertical == TagginRulePositionVertical.Bottom ? -1 : position.Vertical == TagginRulePositionVertical.Top ? 1 : 0;
            return (box.Min + box.Max) / 2 + view.RightDirection * (right * Extent(view.RightDirection)) + view.UpDirection * (up * Extent(view.UpDirection));
        }
    }
}
