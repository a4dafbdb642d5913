/*
 * Hides elements in a view so that only the chosen elements stay visible, optionally along with
 * their categories and the elements they host. DoIsolationLogic chooses which passes run, and each
 * pass returns early when its own flag is off. Each pass builds a list of elements to keep. It
 * then hides every non-type element in the view that is in a model category and is not on that
 * list.
 */
using System.Linq;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.ElementUtils;
using EvmeVik.ElementExtentions;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Views.SmartViews
{
    public class IsolateElementLogic
    {
        public static void DoIsolationLogic(View view,
            SmartViewConfig viewConfig,
            IEnumerable<Element> viewElements)
        {
            // With both flags set, only the category pass runs. If the element pass ran first, it
            // would hide other elements of the same categories, and the category pass never
            // unhides anything.
            if (viewConfig.IsolateSelected && viewConfig.IsolateSelectedCategories)
            {
                IsolateCategoryAndHosts(view, viewConfig, viewElements);
            }
            else
            {
                // In this branch at most one flag is set, so at most one of these two calls does
                // any work. If neither flag is set, nothing is hidden.
                IsolateElementAndHosts(view, viewConfig, viewElements);
                IsolateCategoryAndHosts(view, viewConfig, viewElements);
            }
        }

        private static void IsolateElementAndHosts(View view, SmartViewConfig viewConfig, IEnumerable<Element> viewElements)
        {

            if (!viewConfig.IsolateSelected) return;


            List<Element> elementsToInclude = [];

            Document doc = view.Document;

            // collect the elements hosted by the selected element(s)
            foreach (Element element in viewElements)
            {
                if (viewConfig.IncludeHostedElements)
                {
                    // Hosted elements are gathered separately for each selected element, and only
                    // when IncludeHostedElements is on.
                    List<Element> includeElements = HostUtils.FindElementsHostetByElement(element, doc);
                    elementsToInclude.AddRange(includeElements);
                }
            }

            //Add all elements to the list so only the necessary will be hidden
            elementsToInclude.AddRange(viewElements);

            // Limits hiding to model categories, so elements outside those categories in the view
            // are left visible.
            ElementMulticategoryFilter filter = FilteredElementCollectorUtils.ModelCategoriesMultiFilter(doc);

            ICollection<ElementId> toBeHiddenIds = new FilteredElementCollector(doc, view.Id)
          .WhereElementIsNotElementType()
          .WherePasses(filter)
          .Excluding(elementsToInclude.Select(x => x.Id).ToArray())
          .ToElementIds();

            view.HideElements(toBeHiddenIds);
        }


        private static void IsolateCategoryAndHosts(View view, SmartViewConfig viewConfig, IEnumerable<Element> viewElements)
        {
            if (!viewConfig.IsolateSelectedCategories) return;

            // Not scoped to the view or to instances. These elements only serve as exclusions, so
            // elements from anywhere in the document in the kept categories stay visible.
            var collector = new FilteredElementCollector(view.Document);
            List<BuiltInCategory> visibleCategoriesId = [];
            List<Element> elementsToInclude = [];

            // Isolate Element Category

            // For each selected element
            foreach (Element element in viewElements)
            {
                // 1) get the category ID
                if (element.Category != null)
                {
                    // The category list is kept free of duplicates. For example, two walls and a
                    // door selected give a list of Walls and Doors. Elements with no category add
                    // nothing, and their hosted elements are not gathered here.
                    if (!visibleCategoriesId.Contains((BuiltInCategory)element.Category.Id.IntegerValue))
                    {
                        visibleCategoriesId.Add((BuiltInCategory)element.Category.Id.IntegerValue);
                    }

                    if (viewConfig.IncludeHostedElements)
                    {
                        List<Element> includeElements = HostUtils.FindElementsHostetByElement(element, view.Document);
                        elementsToInclude.AddRange(includeElements);
                    }
                }
            }

            // create the filter
            ElementMulticategoryFilter filter = new(visibleCategoriesId);

            // get the elements that pass the filter
            List<Element> visibleElements = collector.WherePasses(filter).ToList();

            // collect the hosted elements of the other visible elements
            foreach (Element element in visibleElements)
            {

                // Selected elements are skipped because their hosted elements were already
                // gathered in the first loop.
                if (!viewElements.Contains(element))
                {
                    if (viewConfig.IncludeHostedElements)
                    {
                        List<Element> includeElements = HostUtils.FindElementsHostetByElement(element, view.Document);
                        elementsToInclude.AddRange(includeElements);
                    }
                }
            }

            visibleElements.AddRange(elementsToInclude);
            // A new collector is needed because the first one has already been run and was scoped
            // to the whole document rather than this view.
            collector = new FilteredElementCollector(view.Document, view.Id);

            ElementMulticategoryFilter filter1 = FilteredElementCollectorUtils.ModelCategoriesMultiFilter(view.Document);
            // This collects element instances from the view only, so hidden ids are limited to
            // elements in the view.
            ICollection<ElementId> toBeHiddenIds = collector.WhereElementIsNotElementType()
                                                            .WherePasses(filter1)
                                                            .Excluding(visibleElements.Select(x => x.Id).ToArray())
                                                            .ToElementIds();
            view.HideElements(toBeHiddenIds);
        }
    }
}
