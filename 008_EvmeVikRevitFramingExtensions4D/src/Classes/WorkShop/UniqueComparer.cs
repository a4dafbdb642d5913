/*
 * Decides whether Revit views, sheets and view-configuration items stand for the same assembly
 * view, matching on view type, view template (by id inside one document, by name across
 * documents), view number and sheet-number prefix and postfix. GetEqualView feeds these predicates
 * to List.Find, and the comparer factories return a predicate over two config items and a
 * document. Persisted AssemblyViewInfo read from a view supplies its type, template id, layer and
 * config item. The static IsFramingTool flag is shared by every caller: it sends lookups to
 * framing-specific finders and adds a layer-type match to several comparisons. Most checks swallow
 * exceptions and answer false or an empty name.
 */
using System;
using System.Collections.Generic;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartAssemblies;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Utils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop
{
    public static class UniqueComparer
    {
        /// <summary>
        /// Global mutable switch read on every call, so it must be set before any lookup; when
        /// true, the view lookups delegate to the framing finders and the comparisons that read it
        /// also require equal LayerType.
        /// </summary>
        public static bool IsFramingTool = false;
        /// <summary>
        /// Returns the first view of sheetViews matching the template-sheet view by type, view
        /// number and template, or null when none matches, since List.Find yields default for a
        /// reference type.
        /// </summary>
        public static T GetEqualView<T>(List<T> sheetViews, T viewOnTemplateSheet) where T : View
        {
            if (IsFramingTool)
            {
                return sheetViews.FindFramingViewEqualToView(viewOnTemplateSheet);
            }
            return sheetViews.Find(x => IsEqual(viewOnTemplateSheet, x));
        }

        /// <summary>
        /// Extension form that finds the sheet view matching a config item; List.Find returns null
        /// when no view passes IsEqual.
        /// </summary>
        public static View GetEqualView(this List<View> sheetViews, IViewConfigItem configItem)
        {
            if (IsFramingTool)
            {
                return sheetViews.FindFramingViewEqualToConfig(configItem);
            }
            return sheetViews.Find(x => IsEqual(configItem, x));
        }
        /// <summary>
        /// Wraps the config-to-config IsEqual so that blank-numbered sheet items are also treated
        /// as equal.
        /// </summary>
        public static Func<IViewConfigItem, IViewConfigItem, Document, bool> GetComparer()
        {
            return GetComparerWithNoDuplicateSheetNames(IsEqual);
        }

        /// <summary>
        /// Two items also count as equal when both are sheets and the first one has a blank prefix
        /// and postfix; e.g. sheet items with prefixes "" and "B-" are equal when x is the blank
        /// one, but not when x is the "B-" item, because only x is tested.
        /// </summary>
        public static Func<IViewConfigItem, IViewConfigItem, Document, bool> GetComparerWithNoDuplicateSheetNames(Func<IViewConfigItem, IViewConfigItem, Document, bool> defaultComparer)
        {
            return new Func<IViewConfigItem, IViewConfigItem, Document, bool>((x, y, z) => defaultComparer(x,y,z) ||
            (x.AssemblieViewType == y.AssemblieViewType && x.AssemblieViewType == RevitAssemblyViewType.Sheet && IsSheetNumberPrefixAndPostfixEmpty(x)));
       }

        /// <summary>
        /// Any non-sheet item gives false; null or whitespace in both SheetNumberPrefix and
        /// SheetNumberPostfix gives true.
        /// </summary>
        public static bool IsSheetNumberPrefixAndPostfixEmpty(IViewConfigItem x)
        {
            if (x is AssemblyViewSheetConfigItem sheetItem)
            {
                var noPostFix = string.IsNullOrWhiteSpace(sheetItem.SheetNumberPostfix);
                var noPrefix = string.IsNullOrWhiteSpace(sheetItem.SheetNumberPrefix);
                return noPostFix && noPrefix;
            }
            return false;
        }

        /// <summary>
        /// Requires an invalid ViewTemplateId on the item's template as well as blank sheet-number
        /// affixes.
        /// </summary>
        public static bool IsNoTemplateAndSheetNumberPrefixAndPostfixEmpty(AssemblyViewConfigItem x)
        {
            return x?.ViewTemplate?.ViewTemplateId == ElementId.InvalidElementId && IsSheetNumberPrefixAndPostfixEmpty(x);
        }

        /// <summary>
        /// Both infos must be non-null before any field is read, since
        /// IsExtendedDatasTemplatesEqual and IsViewNumbersEqual dereference them without checks.
        /// </summary>
        internal static bool IsEqualFraming(AssemblyViewInfo infoFirst, AssemblyViewInfo infoSecond, View v0, View v1)
        {
            return
                infoFirst != null && infoSecond != null &&
                infoFirst.AssemblieViewType == infoSecond.AssemblieViewType
                && infoFirst.LayerType == infoSecond.LayerType
                && IsExtendedDatasTemplatesEqual(infoFirst, infoSecond, v0, v1)
                && IsViewNumbersEqual(infoFirst, infoSecond);
        }

        /// <summary>
        /// Derives the view's assembly type first; any exception, including from GetViewType, gives
        /// false.
        /// </summary>
        public static bool IsEqual(IViewConfigItem x, View v)
        {
            try
            {
                var viewType = AssemblyViewConfigItem.GetViewType(v);
                return IsEqual(x, v, viewType);
            }
            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// Core config-to-view match: the view type must be valid and equal to the item's, then
        /// schedules, views whose template names match and sheets whose template names differ each
        /// take their own branch.
        /// </summary>
        private static bool IsEqual(IViewConfigItem x, View v, RevitAssemblyViewType viewType)
        {
            try
            {
                if (viewType != RevitAssemblyViewType.Invalid && x.AssemblieViewType == viewType)
                {
                    var viewTemplateName = GetTemplateName(v);
                    var itemTemplateName = GetTemplateName(x, v.Document);

                    // Schedules are matched on the template name recorded in their persisted info
                    // rather than on the view's own template; a schedule without persisted info
                    // falls through to false.
                    if (AssemblyViewTypeUtiltes.IsSchedule(x.AssemblieViewType))
                    {
                        var info = AssemblyViewInfo.GetPersisted(v);
                        if (info != null)
                        {
                            var allTemplates = GetAllViewTemplates(v.Document);
                            var infoTemplateName = info.GetViewTemplateName(v.Document, allTemplates);
                            // With IsFramingTool set, a match on template and number still fails
                            // unless the layer types agree.
                            if (itemTemplateName == infoTemplateName && IsViewNumbersEqual(info, x))
                            {
                                if(IsFramingTool)
                                {
                                    return x.LayerType == info.LayerType;
                                }
                                return true;
                            }
                            else return false;
                        }
                    }
                    else if (itemTemplateName == viewTemplateName)
                    {
                        if (v is ViewSheet)
                        {
                            //Если нет шаблона, то него гоже могут быть одинаковые шаблоны
                            if (string.IsNullOrWhiteSpace(itemTemplateName))
                            {
                                if (IsViewSheetsEqual(x, v))
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // Non-sheet views need equal view numbers; a missing persisted info
                            // makes IsViewNumbersEqual false.
                            var info = AssemblyViewInfo.GetPersisted(v);
                            if (IsViewNumbersEqual(info, x))
                            {
                                if (IsFramingTool)
                                {
                                    return x.LayerType == info?.LayerType;
                                }
                                return true;
                            }
                        }
                    }
                    else if (v is ViewSheet)
                    {
                        // A sheet with no template name of its own can still match an item that
                        // has one, if its sheet number or name fits the item.
                        if (string.IsNullOrWhiteSpace(viewTemplateName) &&
                            !string.IsNullOrWhiteSpace(itemTemplateName) &&
                            IsViewSheetsEqual(x, v))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex) { }
            return false;
        }

        private static List<ElementAndIdAndName> GetAllViewTemplates(Document document)
        {
            return AssemblyViewConfig.InitAllViewTemplates(document);
        }

        /// <summary>
        /// For a sheet item, the sheet number must start with the prefix and end with the postfix;
        /// an empty affix matches anything, so prefix "A-" with an empty postfix accepts "A-101".
        /// </summary>
        private static bool IsViewSheetsEqual(IViewConfigItem x, View v)
        {
            try
            {
                if (x is AssemblyViewSheetConfigItem)
                {
                    var sheetItem = x as AssemblyViewSheetConfigItem;
                    // A view that is not a ViewSheet, or a null affix, throws here; the catch then
                    // falls back to comparing view names.
                    var startsWithPseudix = (v as ViewSheet).SheetNumber.EndsWith(sheetItem.SheetNumberPostfix);
                    var startsWithPrefix = (v as ViewSheet).SheetNumber.StartsWith(sheetItem.SheetNumberPrefix);
                    return startsWithPseudix && startsWithPrefix;
                }
            }
            catch { }
            // Used for non-sheet items and after any exception above.
            return v.GetViewName() == x.ViewName;
        }

        /// <summary>
        /// Both branches apply the same test: equal template names resolved in doc, equal view
        /// numbers and, under IsFramingTool, equal layers; an invalid type always gives false.
        /// </summary>
        private static bool IsEqual(IViewConfigItem x, IViewConfigItem y, Document doc)
        {
            try
            {
                if (x.AssemblieViewType != RevitAssemblyViewType.Invalid && x.AssemblieViewType == y.AssemblieViewType)
                {
                    var firstName = GetTemplateName(x, doc);

                    if (AssemblyViewTypeUtiltes.IsSchedule(x.AssemblieViewType))
                    {
                        var secondName = GetTemplateName(y, doc);
                        if (firstName == secondName && IsViewNumbersEqual(x, y))
                        {
                            if (IsFramingTool)
                            {
                                return x.LayerType == y.LayerType;
                            }
                            return true;
                        }
                        else return false;
                    }
                 
                    var secondName2 = GetTemplateName(y, doc);

                    if (firstName == secondName2 && IsViewNumbersEqual(x, y))
                    {
                        if (IsFramingTool)
                        {
                            return x.LayerType == y.LayerType;
                        }
                        return true;
                    }
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// A view lacking persisted info makes IsViewNumbersEqual throw on the null, which the
        /// catch turns into false.
        /// </summary>
        public static bool IsEqual(View v0, View v1)
        {
            try
            {
                var info0 = AssemblyViewInfo.GetPersisted(v0);
                var info1 = AssemblyViewInfo.GetPersisted(v1);
                var type0 = AssemblyViewConfigItem.GetViewType(info0);
                var type1 = AssemblyViewConfigItem.GetViewType(info1);
                if (type0 == type1 && IsViewNumbersEqual(info0, info1) && IsViewTemplatesOfViewsEqual(v0, v1))
                {
                    return true;
                }
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// Inside one document template ids are compared directly; across documents two views
        /// without templates match, otherwise the resolved template elements must exist and share a
        /// name.
        /// </summary>
        public static bool IsViewTemplatesOfViewsEqual(View v0, View v1)
        {
            try
            {
                if (v0.Document.IsDocumentsEqual(v1.Document))
                    return v0.ViewTemplateId == v1.ViewTemplateId;
                if (v0.ViewTemplateId == ElementId.InvalidElementId &&
                    v1.ViewTemplateId == ElementId.InvalidElementId)
                    return true;
                var vt0 = CollectorUtils.GetElement(v0.Document, v0.ViewTemplateId);
                var vt1 = CollectorUtils.GetElement(v1.Document, v1.ViewTemplateId);
                if (vt0 != null && vt1 != null && vt0.Name == vt1.Name)
                    return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Like IsEqual(View, View), but it compares the template ids stored in the persisted info
        /// as well as the views' own templates.
        /// </summary>
        public static bool IsEqualExtendedData(View v0, View v1)
        {
            try
            {
                var info0 = AssemblyViewInfo.GetPersisted(v0);
                var info1 = AssemblyViewInfo.GetPersisted(v1);
                if (info0 != null && info1 != null
                    && info0.AssemblieViewType == info1.AssemblieViewType
                    && IsViewTemplatesOfViewsEqual(v0, v1)
                    )
                {
                    if (IsExtendedDatasTemplatesEqual(info0, info1, v0, v1)
                        && IsViewNumbersEqual(info0, info1))
                    {
                        if (IsFramingTool)
                        {
                            return info0.LayerType == info1.LayerType;
                        }
                        return true;
                    }
                    else return false;
                }
            }
            catch
            { }

            return false;
        }

        /// <summary>
        /// Stored template ids are meaningful only in their own document, so across documents with
        /// both ids set, which here means not -1, the template names are compared; in every other
        /// case the raw ids must be equal.
        /// </summary>
        private static bool IsExtendedDatasTemplatesEqual(AssemblyViewInfo info0, AssemblyViewInfo info1, View v0, View v1)
        {
            if (v0 != null && v1 != null
                && !v0.Document.IsDocumentsEqual(v1.Document)
                && info0.ViewTemplateId != -1
                && info1.ViewTemplateId != -1)
            {
                var vt0 = CollectorUtils.GetElement(v0.Document, info0.ViewTemplateId);
                var vt1 = CollectorUtils.GetElement(v1.Document, info1.ViewTemplateId);
                return vt0 != null && vt1 != null && vt0.Name == vt1.Name;

            }
            return info0.ViewTemplateId == info1.ViewTemplateId;
        }

        /// <summary>
        /// Empty string when the item has no template, the template cannot be resolved or an
        /// exception occurs.
        /// </summary>
        private static string GetTemplateName(IViewConfigItem x, Document doc)
        {
            try
            {
                if (x.ViewTemplate != null)
                {
                    var t = x.ViewTemplate.GetViewTemplate(doc);

                    // Sheet items resolve through GetSheetTemplate, replacing the result of the
                    // general template lookup.
                    if (x.AssemblieViewType == RevitAssemblyViewType.Sheet)
                    {
                        t = x.GetSheetTemplate(doc);
                    }

                    if (t != null)
                    {
                        // A sheet used as a template is named "number - name", e.g. "A101 - Plan",
                        // so sheets with the same name but different numbers stay distinct.
                        if (t is ViewSheet) return (t as ViewSheet).SheetNumber + " - " + t.Name;
                        return t.Name;
                    }
                }
            }
            catch { }
            return "";
        }
       

        private static string GetTemplateName(View v)
        {
            try
            {
                // An unresolved template id gives a null element, and the resulting exception
                // produces "".
                if (v.ViewTemplateId != ElementId.InvalidElementId)
                {
                    var t = CollectorUtils.GetElement(v.Document, v.ViewTemplateId);
                    if (t is ViewSheet) return (t as ViewSheet).SheetNumber + " - " + t.Name;
                    return t.Name;
                }
                // A sheet without its own template falls back to the template sheet id stored in
                // its persisted info, formatted the same way as on the item side.
                if (v is ViewSheet)
                {
                    var t = CollectorUtils.GetElement(v.Document, AssemblyViewInfo.GetPersisted(v).ViewTemplateId) as ViewSheet;
                    if (t != null)
                    {
                        return t.SheetNumber + " - " + t.Name;
                    }
                }
            }
            catch { }
            return "";
        }          

        /// <summary>
        /// Unlike the next overload, this one does not check the infos for null, so callers must do
        /// that.
        /// </summary>
        private static bool IsViewNumbersEqual(AssemblyViewInfo infoFirst, AssemblyViewInfo infoSecond)
        {
            return infoFirst.AssemblyViewConfigItem != null &&
                infoSecond.AssemblyViewConfigItem != null &&
                IsViewNumbersEqual(infoFirst.AssemblyViewConfigItem, infoSecond.AssemblyViewConfigItem);
        }
        private static bool IsViewNumbersEqual(AssemblyViewInfo infoFirst, IViewConfigItem configItemSecond)
        {
            return infoFirst != null &&
                 infoFirst.AssemblyViewConfigItem != null &&
                 configItemSecond != null &&
                 IsViewNumbersEqual(infoFirst.AssemblyViewConfigItem, configItemSecond);
        }

        /// <summary>
        /// Any null side gives false; otherwise the ViewNumber values are compared with ==.
        /// </summary>
        private static bool IsViewNumbersEqual(IViewConfigItem configItemFirst, IViewConfigItem configItemSecond)
        {
            return configItemFirst != null &&
             configItemSecond != null &&
               configItemFirst.ViewNumber == configItemSecond.ViewNumber;
        }
    }
}
