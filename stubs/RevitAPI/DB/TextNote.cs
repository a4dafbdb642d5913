// Stand-in for the Revit API: a text note in a view.
namespace Autodesk.Revit.DB
{
    public class TextNote : Element
    {
        public string Text { get; set; } = "";

        /// <summary>A text note of the type in the view, at the position.</summary>
        public static TextNote Create(Document document, ElementId viewId, XYZ position, string text, ElementId typeId) =>
            document.AddElement(new TextNote { Text = text, Location = new LocationPoint(position), OwnerId = viewId, TypeId = typeId });
    }
}
