// Stand-in for the Revit API: the arguments of the event raised after a document has opened.
namespace Autodesk.Revit.DB.Events
{
    public class DocumentOpenedEventArgs : System.EventArgs
    {
        public DocumentOpenedEventArgs(Document document)
        {
            Document = document;
        }

        public Document Document { get; }
    }
}
