// Stand-in for the Revit API: the application as an add-in sees it at start-up.
using System.Collections.Generic;

namespace Autodesk.Revit.ApplicationServices
{
    public class ControlledApplication
    {
        private readonly Application _application;

        internal ControlledApplication(Application application)
        {
            _application = application;
        }

        public IDictionary<string, string> GetLibraryPaths() => _application.GetLibraryPaths();

        public void SetLibraryPaths(IDictionary<string, string> paths) => _application.SetLibraryPaths(paths);

        /// <summary>
        /// Raised after a document has opened (OnDocumentOpened).
        /// </summary>
        public event System.EventHandler<Autodesk.Revit.DB.Events.DocumentOpenedEventArgs> DocumentOpened;

        public void OnDocumentOpened(Autodesk.Revit.DB.Document document) =>
            DocumentOpened?.Invoke(this, new Autodesk.Revit.DB.Events.DocumentOpenedEventArgs(document));
    }
}
