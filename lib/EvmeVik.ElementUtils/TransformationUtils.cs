using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Moves elements.
    /// </summary>
    public static class TransformationUtils
    {
        /// <summary>
        /// Moves the element to the point (isAbsolute) or by the vector; true when it moved. A
        /// point-placed element moves its location point, anything else by translation.
        /// </summary>
        public static bool MoveElement(Element element, XYZ target, bool isAbsolute)
        {
            if (element?.Document == null || target == null)
                return false;
            XYZ current = (element.Location as LocationPoint)?.Point;
            XYZ translation = isAbsolute ? (current == null ? null : target - current) : target;
            if (translation == null || translation.GetLength() < 1e-9)
                return false;
            ElementTransformUtils.MoveElement(element.Document, element.Id, translation);
            return true;
        }
    }
}
