// Stand-in for the Revit API: the settings of a document.
namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        private Settings _settings;

        public Settings Settings => _settings ?? (_settings = new Settings());
    }
}
