// Stand-in for the Revit API: a model held in memory, its elements by id; XML load/save in DocumentXml.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        private SortedDictionary<int, Element> _elements = new SortedDictionary<int, Element>();
        private int _nextId = 1000;

        internal Document()
        {
            Create = new Creation.Document(this);
        }

        public Creation.Document Create { get; }
        public Application Application { get; internal set; }
        public View ActiveView { get; internal set; }
        public DisplayUnit DisplayUnitSystem { get; set; } = DisplayUnit.METRIC;
        public string Title { get; internal set; } = "Model";
        public string PathName { get; internal set; } = "";

        internal IEnumerable<Element> Elements => _elements.Values;

        /// <summary>Gives the element an id and a place in the document.</summary>
        internal T AddElement<T>(T element) where T : Element
        {
            if (element.Id == ElementId.InvalidElementId) element.Id = new ElementId(_nextId++);
            _nextId = Math.Max(_nextId, element.Id.IntegerValue + 1);
            element.Document = this;
            _elements[element.Id.IntegerValue] = element;
            return element;
        }

        public Element GetElement(ElementId id) =>
            id != null && _elements.TryGetValue(id.IntegerValue, out Element element) ? element : null;

        public Element GetElement(string uniqueId) => _elements.Values.FirstOrDefault(e => e.UniqueId == uniqueId);

        public Element GetElement(Reference reference) => GetElement(reference.ElementId);

        /// <summary>Deletes the element and what depends on it (hosted or owned elements).</summary>
        public ICollection<ElementId> Delete(ElementId elementId)
        {
            var deleted = new List<ElementId>();
            if (!_elements.Remove(elementId.IntegerValue)) return deleted;
            deleted.Add(elementId);
            foreach (Element member in _elements.Values.Where(e => e.AssemblyInstanceId == elementId))
                member.AssemblyInstanceId = ElementId.InvalidElementId;
            foreach (Element dependent in _elements.Values.Where(e => e.OwnerId == elementId).ToList())
                deleted.AddRange(Delete(dependent.Id));
            return deleted;
        }

        public ICollection<ElementId> Delete(ICollection<ElementId> elementIds) => elementIds.SelectMany(Delete).ToList();

        /// <summary>Nothing to regenerate: the stand-in keeps no derived geometry.</summary>
        public void Regenerate()
        {
        }

        /// <summary>The set of elements, for a transaction to restore on rollback.</summary>
        internal SortedDictionary<int, Element> Snapshot() => new SortedDictionary<int, Element>(_elements);

        internal void Restore(SortedDictionary<int, Element> snapshot) => _elements = snapshot;

        public ProjectLocation ActiveProjectLocation { get; } = new ProjectLocation();

        public Units GetUnits() => new Units();
    }
}
