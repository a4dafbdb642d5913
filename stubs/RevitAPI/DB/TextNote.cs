// Stand-in for the Revit API: a text note in a view.
namespace Autodesk.Revit.DB
{
    public class TextNote : Element
    {
        public string Text { get; set; } = "";
    }
}
