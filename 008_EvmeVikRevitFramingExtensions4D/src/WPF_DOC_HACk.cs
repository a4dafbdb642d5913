using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D
{
    /// <summary>
    /// Carries the project document to WPF windows and view models that are built without one.
    /// </summary>
    public class WPF_DOC_HACk
    {
        public WPF_DOC_HACk()
        {
        }

        public WPF_DOC_HACk(Document projectDocument)
        {
            ProjectDocument = projectDocument;
        }

        public Document ProjectDocument { get; set; }
    }
}
