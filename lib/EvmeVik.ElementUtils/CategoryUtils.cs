using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Reads and compares element categories.
    /// </summary>
    public static class CategoryUtils
    {
        public static Category GetCategory(Document document, BuiltInCategory category)
        {
            return Category.GetCategory(document, category);
        }

        /// <summary>
        /// True when the element's category is one of those given.
        /// </summary>
        public static bool IsElementOfCategory(this Element element, params BuiltInCategory[] categories)
        {
            return element?.Category != null && IsCategoryOneOf(element.Category.Id.IntegerValue, categories);
        }

        /// <summary>
        /// True when the category (its integer id) is one of those given.
        /// </summary>
        public static bool IsCategoryOneOf(this int category, params BuiltInCategory[] categories)
        {
            return categories != null && categories.Any(c => (int)c == category);
        }

        public static bool IsCategoryOneOf(this int category, IEnumerable<BuiltInCategory> categories)
        {
            return categories != null && categories.Any(c => (int)c == category);
        }

        /// <summary>
        /// The distinct categories of the elements, in the order first met.
        /// </summary>
        public static List<Category> ExtractAvailableCategoriesFromElements(IEnumerable<Element> elements)
        {
            var result = new List<Category>();
            foreach (Element element in elements ?? Enumerable.Empty<Element>())
            {
                if (element?.Category != null && !result.Any(c => c.Id == element.Category.Id))
                    result.Add(element.Category);
            }
            return result;
        }

        /// <summary>
        /// The built-in categories the document knows.
        /// </summary>
        public static IEnumerable<BuiltInCategory> GetAllModelCategoriesApi(Document document)
        {
            return Enum.GetValues(typeof(BuiltInCategory)).Cast<BuiltInCategory>()
                .Where(c => c != BuiltInCategory.INVALID && Category.GetCategory(document, c) != null)
                .Distinct()
                .ToList();
        }
    

        /// <summary>
        /// True for Revit's own openings: wall, shaft, floor and roof openings.
        /// </summary>
        public static bool IsStructuralOpening(this Element element)
        {
            return element.IsElementOfCategory(BuiltInCategory.OST_SWallRectOpening, BuiltInCategory.OST_ShaftOpening,
                BuiltInCategory.OST_FloorOpening, BuiltInCategory.OST_RoofOpening);
        }
}
}
