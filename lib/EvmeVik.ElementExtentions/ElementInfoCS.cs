using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;

namespace EvmeVik.ElementExtentions
{
    /// <summary>
    /// An element as a row of the element grid: its identity data as text, its host, and what
    /// the tool attaches to the row.
    /// </summary>
    public class ElementInfoCS
    {
        public ElementInfoCS()
        {
        }

        /// <summary>
        /// Reads the element's identity data; with readHost, also the host it stands in.
        /// </summary>
        public ElementInfoCS(Element element, bool readHost)
        {
            Element = element;
            if (element == null)
                return;
            Id = element.Id.IntegerValue;
            Document = element.Document?.Title;
            Category = element.Category?.Name;
            var type = element.Document?.GetElement(element.GetTypeId()) as ElementType;
            Family = type?.FamilyName;
            Type = type?.Name;
            Level = LevelUtils.GetLevelName(element);
            Mark = element.GetMark();
            TypeMark = ParameterUtilsAc.GetParameterValueString(type?.LookupParameter("Type Mark"), true);
            Phase = ParameterUtilsAc.GetParameterValueString(element.LookupParameter("Phase Created"), true);
            SystemName = ParameterUtilsAc.GetParameterValueString(element.get_Parameter(BuiltInParameter.RBS_SYSTEM_NAME_PARAM), true);
            SystemType = ParameterUtilsAc.GetParameterValueString(element.get_Parameter(BuiltInParameter.RBS_SYSTEM_CLASSIFICATION_PARAM), true);
            if (readHost)
                HostElement = GetHostElement(element);
        }

        public Element Element { get; set; }
        public Element HostElement { get; set; }
        public int Id { get; set; } = -1;
        public string Document { get; set; }
        public string Category { get; set; }
        public string Family { get; set; }
        public string Type { get; set; }
        public string Level { get; set; }
        public string Mark { get; set; }
        public string TypeMark { get; set; }
        public string Phase { get; set; }
        public string SystemName { get; set; }
        public string SystemType { get; set; }
        public string SpaceName { get; set; }
        public string SpaceNumber { get; set; }
        public string ZoneName { get; set; }

        /// <summary>
        /// The row cannot be edited (the element is not in the open document).
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// What the tool attaches to the row (a pair of elements, ...).
        /// </summary>
        public object AdditionalData { get; set; }

        /// <summary>
        /// The tool's own model of the element the row stands for.
        /// </summary>
        public object AdditionalElement { get; set; }

        /// <summary>
        /// The host of a hosted family instance; null for anything else.
        /// </summary>
        public static Element GetHostElement(Element element)
        {
            return HostUtils.GetHost(element);
        }

        /// <summary>
        /// The element's row with the host it stands in; null when it has no host.
        /// </summary>
        public static ElementInfoCS GetHostData(Element element)
        {
            Element host = GetHostElement(element);
            return host == null ? null : new ElementInfoCS(element, true);
        }

        /// <summary>
        /// Rows for the elements. Those not in the document are read-only; with onlyValid, deleted
        /// elements are left out. additionalData and additionalElement are attached to every row.
        /// </summary>
        public static List<ElementInfoCS> ConvertElementsToElementInfoCSList(Document document, List<Element> elements, bool readHost, object additionalData, object additionalElement, bool onlyValid)
        {
            return (elements ?? new List<Element>())
                .Where(e => e != null && (!onlyValid || e.Document?.GetElement(e.Id) != null))
                .Select(e => new ElementInfoCS(e, readHost)
                {
                    ReadOnly = !ReferenceEquals(e.Document, document),
                    AdditionalData = additionalData,
                    AdditionalElement = additionalElement
                })
                .ToList();
        }
    }
}
