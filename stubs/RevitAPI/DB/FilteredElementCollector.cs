// Stand-in for the Revit API: filters the elements of a document by class, category, type, view and filters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FilteredElementCollector : IEnumerable<Element>
    {
        private readonly Document _document;
        private readonly List<Func<Element, bool>> _conditions = new List<Func<Element, bool>>();

        public FilteredElementCollector(Document document)
        {
            _document = document;
        }

        /// <summary>The elements of one view: model elements (with a category) not hidden in it, and the elements drawn in it.</summary>
        public FilteredElementCollector(Document document, ElementId viewId) : this(document)
        {
            var view = document.GetElement(viewId) as View;
            _conditions.Add(e => (e.OwnerId == viewId || !(document.GetElement(e.OwnerId) is View) && e.Category != null)
                && !(e is ElementType) && !(e is View) && !(e is Family)
                && (view == null || !view.HiddenIds.Contains(e.Id)));
        }

        private FilteredElementCollector Where(Func<Element, bool> condition)
        {
            _conditions.Add(condition);
            return this;
        }

        public FilteredElementCollector OfClass(Type type) => Where(type.IsInstanceOfType);

        public FilteredElementCollector OfCategory(BuiltInCategory category) =>
            Where(e => e.Category != null && e.Category.Id.IntegerValue == (int)category);

        public FilteredElementCollector WhereElementIsElementType() => Where(e => e is ElementType);

        public FilteredElementCollector WhereElementIsNotElementType() => Where(e => !(e is ElementType));

        public FilteredElementCollector OwnedByView(ElementId viewId) => Where(e => e.OwnerId == viewId);

        public FilteredElementCollector WherePasses(ElementFilter filter) => Where(filter.PassesElement);

        public FilteredElementCollector Excluding(ICollection<ElementId> elementIds) => Where(e => !elementIds.Contains(e.Id));

        /// <summary>
        /// When no condition has been added, every element of the document passes here; Revit
        /// throws instead if a collector is iterated before any filter is applied.
        /// </summary>
        private IEnumerable<Element> Passing() => _document.Elements.Where(e => _conditions.All(c => c(e))).ToList();

        public IList<Element> ToElements() => Passing().ToList();

        public ICollection<ElementId> ToElementIds() => Passing().Select(e => e.Id).ToList();

        public Element FirstElement() => Passing().FirstOrDefault();

        public IEnumerator<Element> GetEnumerator() => Passing().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
