using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Forms
{
    /// <summary>
    /// Holds the project document for a configuration window's view model, so the window can read
    /// the project's types while it is open.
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
