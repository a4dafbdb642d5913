// Stand-in for the Revit API: Document.Create, which adds new elements to the document.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public class Document
    {
        private readonly DB.Document _document;

        internal Document(DB.Document document)
        {
            _document = document;
        }

        /// <summary>A dimension along the line through the references, drawn in the view.</summary>
        public Dimension NewDimension(View view, Line line, ReferenceArray references) => NewDimension(view, line, references, null);

        public Dimension NewDimension(View view, Line line, ReferenceArray references, DimensionType dimensionType)
        {
            var dimension = new Dimension(line, references) { OwnerId = view.Id };
            if (dimensionType != null) dimension.TypeId = dimensionType.Id;
            return _document.AddElement(dimension);
        }
    }
}
