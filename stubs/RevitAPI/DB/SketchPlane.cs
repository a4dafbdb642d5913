// Stand-in for the Revit API: a work plane elements are sketched on.
namespace Autodesk.Revit.DB
{
    public class SketchPlane : Element
    {
        private Plane Plane { get; set; }

        public static SketchPlane Create(Document document, Plane plane) => document.AddElement(new SketchPlane { Plane = plane });
    }
}
