// Stand-in for the Revit API: the document's settings, here only its categories.
namespace Autodesk.Revit.DB
{
    public class Settings
    {
        public Categories Categories { get; } = new Categories();
    }
}
