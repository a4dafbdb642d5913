// Stand-in for the Revit API: the user's selection and picks. Picks never wait for a user: they take
// the ids the host was given (RevitHost --pick), in order; with none left the pick is cancelled.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;

namespace Autodesk.Revit.UI.Selection
{
    public class Selection
    {
        /// <summary>The ids the host was told the user picks, taken in order.</summary>
        internal static readonly Queue<ElementId> Picks = new Queue<ElementId>();

        private readonly Document _document;
        private ICollection<ElementId> _selected = new List<ElementId>();

        internal Selection(Document document)
        {
            _document = document;
        }

        public ICollection<ElementId> GetElementIds() => _selected.ToList();

        public void SetElementIds(ICollection<ElementId> elementIds) => _selected = elementIds.ToList();

        public Reference PickObject(ObjectType objectType, string statusPrompt) => PickObject(objectType, null, statusPrompt);

        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
        {
            while (Picks.Count > 0)
            {
                Element element = _document.GetElement(Picks.Dequeue());
                if (element != null && (selectionFilter == null || selectionFilter.AllowElement(element))) return new Reference(element);
            }
            throw new OperationCanceledException("The pick was cancelled: no more picked ids.");
        }

        /// <summary>All remaining picks that the filter allows.</summary>
        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
        {
            var picked = new List<Reference>();
            while (Picks.Count > 0)
            {
                Element element = _document.GetElement(Picks.Dequeue());
                if (element != null && (selectionFilter == null || selectionFilter.AllowElement(element))) picked.Add(new Reference(element));
            }
            return picked;
        }
    }
}
