using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Reads an element's type and the names of its family and type.
    /// </summary>
    public static class ElementInfoUtils
    {
        /// <summary>
        /// "Family : Type" (with spaces, or "Family:Type" without); the element's name alone when
        /// it has no family.
        /// </summary>
        public static string GetFamilyAndTypeName(this Element element, bool withSpaces = true)
        {
            if (element == null)
                return null;
            var type = GetObjectTypeAsElement(element) as ElementType ?? element as ElementType;
            string familyName = type?.FamilyName;
            string typeName = type?.Name ?? element.Name;
            if (string.IsNullOrEmpty(familyName))
                return typeName;
            return withSpaces ? familyName + " : " + typeName : familyName + ":" + typeName;
        }

        /// <summary>
        /// The element's type; null when it has none.
        /// </summary>
        public static Element GetObjectTypeAsElement(Element element)
        {
            ElementId typeId = element?.GetTypeId();
            return typeId == null || typeId == ElementId.InvalidElementId ? null : element.Document.GetElement(typeId);
        }

        /// <summary>
        /// Gives the element the new type; the id the element has afterwards. A failure is
        /// reported through excepted, and the element is left as it was.
        /// </summary>
        public static ElementId ChangeTypeId(ref Element element, ElementId typeId, ref bool excepted)
        {
            try
            {
                return element.ChangeTypeId(typeId);
            }
            catch (Exception)
            {
                excepted = true;
                return element?.Id;
            }
        }
    

        /// <summary>
        /// The name of the element's family (of its type, for an instance); "" when it has none.
        /// </summary>
        public static string GetFamilyName(this Element element)
        {
            ElementType type = element as ElementType ?? element?.Document?.GetElement(element.GetTypeId()) as ElementType;
            return type?.FamilyName ?? "";
        }

        /// <summary>
        /// The family's types.
        /// </summary>
        public static IEnumerable<FamilySymbol> Symbols(this Family family)
        {
            return family.GetFamilySymbolIds().Select(id => family.Document.GetElement(id)).OfType<FamilySymbol>();
        }

        /// <summary>
        /// True when the element's solids hold any volume.
        /// </summary>
        public static bool IsNonZeroVolume(this Element element)
        {
            return SolidUtilities.GetSolids(element).Sum(s => s.Volume) > 1e-9;
        }
}
}
