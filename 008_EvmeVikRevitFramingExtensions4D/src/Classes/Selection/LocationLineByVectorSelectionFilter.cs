/*
 * Accepts elements located by a straight line that runs parallel to a fixed vector, in either
 * direction. Elements located by a point or by a curved line are refused.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Selection
{
    /// <summary>
    /// Lets through elements whose location line runs along the vector (either way).
    /// </summary>
    public class LocationLineByVectorSelectionFilter : ISelectionFilter
    {
        private readonly XYZ _vector;

        public LocationLineByVectorSelectionFilter(XYZ vector)
        {
            _vector = vector.Normalize();
        }

        public bool AllowElement(Element elem)
        {
            // A near-zero cross product means the line and vector are parallel. For example,
            // (-1,0,0) against (1,0,0) passes, but a diagonal line does not.
            return (elem.Location as LocationCurve)?.Curve is Line line &&
                   line.Direction.CrossProduct(_vector).IsZeroLength();
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
