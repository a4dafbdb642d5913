using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils.StorageClasses
{
    /// <summary>
    /// An element together with a point of it.
    /// </summary>
    public class PointAndElement
    {
        public PointAndElement(XYZ point, Element element)
        {
            Point = point;
            Element = element;
        }

        public XYZ Point { get; }

        public Element Element { get; }
    }
}
