namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs
{
    /// <summary>
    /// A measured element by its id, and the path of the linked model it comes from (empty for
    /// the open model).
    /// </summary>
    public class ElementInDocument
    {
        public ElementInDocument()
        {
        }

        public ElementInDocument(int id) : this(id, string.Empty)
        {
        }

        public ElementInDocument(int id, string documentPath)
        {
            Id = id;
            DocumentPath = documentPath;
        }

        public int Id { get; set; }

        public string DocumentPath { get; set; }
    }
}
