using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementExtentions;

namespace EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping
{
    /// <summary>
    /// A type named by its category, family and type name: a hosting type (wall, floor ...) of the
    /// mapping grid, or one of the damper types a mapping column offers. A hosting type keeps in
    /// mappedTo the damper type chosen in each mapping column, tagged with the column name.
    /// </summary>
    public class MappingElementInfo
    {
        public int CategoryId { get; set; }

        public string FamilyName { get; set; }

        public string TypeName { get; set; }

        /// <summary>The mapping column (a connector shape name, e.g. "Round") this choice was made in.</summary>
        public string MappingColumnName { get; set; }

        public List<MappingElementInfo> mappedTo;

        /// <summary>The type a grid row stands for; null for a row without an element.</summary>
        public static MappingElementInfo CreateMappingElementInfo(ElementInfoCS elementInfo)
        {
            if (elementInfo?.Element == null)
            {
                return null;
            }
            return CreateMappingElementInfo(elementInfo.Element);
        }

        /// <summary>The damper types offered in the column of one connector shape.</summary>
        public static List<MappingElementInfo> CreateMappingElementsInfo(ConnectorProfileType shape, List<Element> elements)
        {
            return (elements ?? new List<Element>())
                .Select(CreateMappingElementInfo)
                .Where(x => x != null)
                .Select(x =>
                {
                    x.MappingColumnName = System.Enum.GetName(typeof(ConnectorProfileType), shape);
                    return x;
                })
                .ToList();
        }

        private static MappingElementInfo CreateMappingElementInfo(Element element)
        {
            ElementType type = element as ElementType ?? element.Document?.GetElement(element.GetTypeId()) as ElementType;
            if (type == null)
            {
                return null;
            }
            return new MappingElementInfo
            {
                CategoryId = type.Category != null ? type.Category.Id.IntegerValue : -1,
                FamilyName = type.FamilyName,
                TypeName = type.Name
            };
        }

        /// <summary>True when the element is (or has) the type this info names.</summary>
        public bool IsSameType(Element element)
        {
            MappingElementInfo other = element == null ? null : CreateMappingElementInfo(element);
            return other != null && other.CategoryId == CategoryId && other.FamilyName == FamilyName && other.TypeName == TypeName;
        }

        /// <summary>What a mapping cell shows.</summary>
        public override string ToString()
        {
            return FamilyName + ": " + TypeName;
        }
    }
}
