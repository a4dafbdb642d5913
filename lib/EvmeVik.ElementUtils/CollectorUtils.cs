using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Finds elements, families and family types in a document.
    /// </summary>
    public static class CollectorUtils
    {
        /// <summary>
        /// The element with this unique id; null when there is none or no id is given.
        /// </summary>
        public static Element GetElement(Document document, string uniqueId)
        {
            if (document == null || string.IsNullOrEmpty(uniqueId))
                return null;
            return document.GetElement(uniqueId);
        }

        public static Element GetElement(Document document, ElementId elementId)
        {
            if (document == null || elementId == null || elementId == ElementId.InvalidElementId)
                return null;
            return document.GetElement(elementId);
        }

        public static Element GetElement(Document document, int elementId)
        {
            return GetElement(document, new ElementId(elementId));
        }

        /// <summary>
        /// The elements (instances and types) of the given class or a class derived from it.
        /// </summary>
        public static List<Element> GetElementsOfCategoryClass(Document document, Type type)
        {
            return new FilteredElementCollector(document).OfClass(type).ToElements().ToList();
        }

        /// <summary>
        /// The family types of the category.
        /// </summary>
        public static List<Element> GetFamilySymbolsOfCategory(this Document document, BuiltInCategory category)
        {
            return new FilteredElementCollector(document).OfClass(typeof(FamilySymbol)).OfCategory(category).ToElements().ToList();
        }

        public static Family GetFamilyByName(Document document, string familyName)
        {
            return new FilteredElementCollector(document).OfClass(typeof(Family)).Cast<Family>().FirstOrDefault(f => f.Name == familyName);
        }

        /// <summary>
        /// Among the given family types, the one with this type name in the family of this name;
        /// ignoreCase compares both names without regard to case.
        /// </summary>
        public static FamilySymbol GetFamilySymbolByNameAndFamilyName(string symbolName, string familyName, IList<Element> symbols, bool ignoreCase)
        {
            StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return symbols?.OfType<FamilySymbol>().FirstOrDefault(s =>
                string.Equals(s.Name, symbolName, comparison) && string.Equals(s.FamilyName, familyName, comparison));
        }

        /// <summary>
        /// The document's family type with this type name in the family of this name.
        /// </summary>
        public static FamilySymbol GetFamilySymbolBySymbolNameAndFamilyName(Document document, string symbolName, string familyName)
        {
            var symbols = new FilteredElementCollector(document).OfClass(typeof(FamilySymbol)).ToElements();
            return GetFamilySymbolByNameAndFamilyName(symbolName, familyName, symbols, false);
        }
    }
}
