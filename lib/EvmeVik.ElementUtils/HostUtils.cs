using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Reads hosts and the elements they host.
    /// </summary>
    public static class HostUtils
    {
        /// <summary>
        /// The host of a hosted family instance; null for anything else.
        /// </summary>
        public static Element GetHost(this Element element)
        {
            return (element as FamilyInstance)?.Host;
        }

        /// <summary>
        /// The wall, floor or roof the element stands for: a host object itself, a part the host
        /// object it was made from; null for anything else.
        /// </summary>
        public static HostObject GetParentHostObject(this Element element)
        {
            return element as HostObject ?? (element is Part part ? PartUtilities.PartUtilities.GetPartsHost(part) as HostObject : null);
        }

        /// <summary>
        /// The elements of the document whose host (as hostOf reads it) is the given element;
        /// recursively also those hosted by them.
        /// </summary>
        public static List<Element> GetHostedElements(Element host, Func<Element, Element> hostOf, bool recursive)
        {
            var result = new List<Element>();
            if (host?.Document == null)
                return result;
            var all = new FilteredElementCollector(host.Document).WhereElementIsNotElementType().ToElements();
            var queue = new Queue<Element>();
            queue.Enqueue(host);
            while (queue.Count > 0)
            {
                Element current = queue.Dequeue();
                foreach (Element element in all.Where(e => e.Id != current.Id && hostOf(e)?.Id == current.Id))
                {
                    if (result.Any(r => r.Id == element.Id))
                        continue;
                    result.Add(element);
                    if (recursive)
                        queue.Enqueue(element);
                }
            }
            return result;
        }

        /// <summary>
        /// The elements hosted by the element (one level), without parts and without windows and
        /// doors when asked.
        /// </summary>
        public static List<Element> GetHostedElements(this Element host, Func<Element, Element> hostOf, bool skipParts, bool skipWindowsDoors)
        {
            return GetHostedElements(host, hostOf, false).Where(e => !(skipParts && e is Part) &&
                !(skipWindowsDoors && (e.IsElementOfCategory(BuiltInCategory.OST_Windows) || e.IsElementOfCategory(BuiltInCategory.OST_Doors)))).ToList();
        }

        /// <summary>
        /// The family instances of the document hosted by the element.
        /// </summary>
        public static List<Element> FindElementsHostetByElement(Element element, Document document)
        {
            return new FilteredElementCollector(document).OfClass(typeof(FamilyInstance))
                .Where(e => (e as FamilyInstance)?.Host?.Id == element?.Id)
                .ToList();
        }

        /// <summary>
        /// How instances of the family are hosted (its family's hosting parameter); None when
        /// not set.
        /// </summary>
        public static FamilyHostingBehavior GetFamilyHostingBehavior(FamilySymbol symbol)
        {
            Parameter parameter = symbol?.Family?.get_Parameter(BuiltInParameter.FAMILY_HOSTING_BEHAVIOR);
            return parameter != null && parameter.HasValue ? (FamilyHostingBehavior)parameter.AsInteger() : FamilyHostingBehavior.None;
        }
    }
}
