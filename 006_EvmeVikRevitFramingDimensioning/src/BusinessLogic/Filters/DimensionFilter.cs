using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using EvmeVik.Revit.FramingDimensioning.Common.Providers;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Filters
{
    /// <summary>
    /// Lets only elements that belong to a dimension group be picked: those holding an entity of
    /// the dimension schema.
    /// </summary>
    public class DimensionFilter : ISelectionFilter
    {
        private readonly DimensionSchemaProvider _schemaProvider;

        public DimensionFilter(DimensionSchemaProvider schemaProvider)
        {
            _schemaProvider = schemaProvider;
        }

        public bool AllowElement(Element elem) => elem.GetEntity(_schemaProvider.Provide()).IsValid();

        public bool AllowReference(Reference reference, XYZ position) => false;
    }
}
