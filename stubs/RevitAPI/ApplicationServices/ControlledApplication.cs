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
        /// Raised after a document has opened; the stand-in host starts no add-in application, so nothing raises it.
        /// </summary>
#pragma warning disable CS0067
        public event System.EventHandler<Autodesk.Revit.DB.Events.DocumentOpenedEventArgs> DocumentOpened;
#pragma warning restore CS0067
    }
}
