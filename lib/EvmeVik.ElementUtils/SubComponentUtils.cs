using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Nested family instances: the instance an element is a subcomponent of, and the
    /// subcomponents an element holds.
    /// </summary>
    public static class SubComponentUtils
    {
        /// <summary>
        /// For each element the outermost instance it is nested in (itself when it is not
        /// nested), each once.
        /// </summary>
        public static List<Element> GetSuperComponents(this List<Element> elements)
        {
            return elements.Select(Top).GroupBy(x => x.Id).Select(g => g.First()).ToList();
        }

        /// <summary>
        /// For each element the innermost instances nested in it, at any depth (itself when it
        /// holds none), each once.
        /// </summary>
        public static List<Element> GetAllLowestLevelSubcomonents(this List<Element> elements)
        {
            var result = new List<Element>();
            if (!elements.Any())
                return result;
            var nested = new FilteredElementCollector(elements[0].Document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Where(x => x.SuperComponent != null).ToLookup(x => x.SuperComponent.Id);
            var pending = new Stack<Element>(elements);
            while (pending.Count > 0)
            {
                var element = pending.Pop();
                var children = nested[element.Id].ToList();
                if (children.Count == 0 && result.All(x => x.Id != element.Id))
                    result.Add(element);
                children.ForEach(pending.Push);
            }
            return result;
        }

        private static Element Top(Element element)
        {
            while (element is FamilyInstance instance && instance.SuperComponent != null)
                element = instance.SuperComponent;
            return element;
        }
    }
}
