using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Ac.Mui;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// The views an assembly (workshop) configuration makes for each assembly or host, its sheet,
    /// and the switches for how the views are placed, named and tagged.
    /// </summary>
    [XmlInclude(typeof(AssemblyViewSheetConfigItem))]
    public class AssemblyViewConfig : IViewConfig
    {
        [XmlIgnore]
        public Document Doc { get; set; }

        public List<AssemblyViewConfigItem> AssemblyViewConfigItems { get; set; } = new List<AssemblyViewConfigItem>();

        public AssemblyViewSheetConfigItem SheetConfig { get; set; }

        public DetailViewNameModel DetailViewNameSettings { get; set; } = new DetailViewNameModel();

        public bool FlipFrontView { get; set; }

        public bool ReverseFrontBackViews { get; set; }

        public bool IncludeOpeningsToAssembly { get; set; }

        public bool CreateDetailViewsLaterWithOtherCommand { get; set; } = true;

        public bool CreateDetailViewsOnlyForPrimaryAssembly { get; set; }

        public bool TagWithLeaders { get; set; }

        public bool CropRegionVisible { get; set; }

        public bool Lock3DViews { get; set; }

        /// <summary>
        /// Pads the list with empty (Invalid) items up to count, so the form offers free rows.
        /// </summary>
        public void AddEmptyUpToCount(int count)
        {
            while (AssemblyViewConfigItems.Count < count)
            {
                AssemblyViewConfigItems.Add(new AssemblyViewConfigItem(RevitAssemblyViewType.Invalid, false, ""));
            }
        }

        /// <summary>
        /// Offers the document's view templates and view types to every item; an item without a
        /// view type gets the first.
        /// </summary>
        public void SetAllViewTemplates(Document doc)
        {
            var templates = InitAllViewTemplates(doc);
            var viewTypes = ViewTypeConfigItem.GetAllTemplatesInProject(doc, false);
            foreach (var item in AssemblyViewConfigItems.Where(x => x != null))
            {
                item.ViewTemplate = item.ViewTemplate ?? new ViewTemplateConfigItem(item.AssemblieViewType);
                item.ViewTemplate.SetAllViewTemplates(doc, templates, item.AssemblieViewType);
                item.ViewTypeTemplate = item.ViewTypeTemplate ?? new ViewTypeConfigItem(ElementId.InvalidElementId);
                item.ViewTypeTemplate.SetTemplates(viewTypes, doc);
            }
        }

        /// <summary>
        /// Offers the document's tag types to the three tag choices of every item.
        /// </summary>
        public void SetAllTagTemplates(Document doc)
        {
            var tagTypes = TagTemplateConfigItem.GetAllTagTemplatesInDocument(doc);
            foreach (var item in AssemblyViewConfigItems.Where(x => x != null))
            {
                item.TagTemplate.SetAllTemplates(tagTypes, doc);
                item.TagTemplateSecond.SetAllTemplates(tagTypes, doc);
                item.TagTemplateThird.SetAllTemplates(tagTypes, doc);
            }
        }

        /// <summary>
        /// Offers the dimensioning configurations a workshop view of the document can use.
        /// </summary>
        public void SetAllDimensioningAndTaggingTemplates(Document doc)
        {
            SetAllDimensioningAndTaggingTemplates(DimensioningConfigItem.GetAllDimensioningConfigs(doc));
        }

        public void SetAllDimensioningAndTaggingTemplates(List<GuidAndName> allTemplates)
        {
            foreach (var item in AssemblyViewConfigItems.Where(x => x != null))
            {
                item.DimensioningTemplate = item.DimensioningTemplate ?? new DimensioningConfigItem();
                item.DimensioningTemplate.SetAllTemplates(allTemplates);
            }
        }

        /// <summary>
        /// The item the view was made from; null when none matches.
        /// </summary>
        public AssemblyViewConfigItem GetViewParameters(View v)
        {
            try
            {
                return AssemblyViewConfigItems.FirstOrDefault(x => UniqueComparer.IsEqual(x, v));
            }
            catch
            {
            }
            return null;
        }

        public bool GetReverseFrontBackViews(FramingHost frameHost)
        {
            return frameHost != null && GetReverseFrontBackViews(frameHost.ParentHost);
        }

        /// <summary>
        /// Front and back are swapped only for walls, when the setting is on.
        /// </summary>
        public bool GetReverseFrontBackViews(Element frameHost)
        {
            return ReverseFrontBackViews && frameHost is Wall;
        }

        /// <summary>
        /// The view templates of the document by name, with one "no template" entry.
        /// </summary>
        public static List<ElementAndIdAndName> InitAllViewTemplates(Document doc)
        {
            var templates = ViewUtils.GetViewTemplatesInDocument(doc)
                .Where(x => !String.IsNullOrWhiteSpace(x.Name) && x.Id != ElementId.InvalidElementId)
                .Select(x => new ElementAndIdAndName(x)).ToList();
            templates.Add(new ElementAndIdAndName(null, ElementId.InvalidElementId, Localization.GetString("globalCaptionNoTemplate", "-- No Template --")));
            return templates.OrderBy(x => x.Name).ToList();
        }

        /// <summary>
        /// Backward compatibility after reading: view names lose surrounding blanks.
        /// </summary>
        public static void PostGet(AssemblyViewConfig fromXml, Document doc)
        {
            try
            {
                foreach (var item in fromXml.AssemblyViewConfigItems.Where(x => x != null))
                {
                    item.ViewName = item.ViewName.Trim();
                }
            }
            catch
            {
            }
        }
    }
}
