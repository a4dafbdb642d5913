// Stand-in for the Revit API: moves and rotates elements by their location.
using System;

namespace Autodesk.Revit.DB
{
    public static class ElementTransformUtils
    {
        public static void MoveElement(Document document, ElementId elementId, XYZ translation) =>
            Apply(document.GetElement(elementId), Transform.CreateTranslation(translation));

        /// <summary>Rotates about the (unbound) axis line by angle radians.</summary>
        public static void RotateElement(Document document, ElementId elementId, Line axis, double angle)
        {
            XYZ direction = (axis.GetEndPoint(1) - axis.GetEndPoint(0)).Normalize();
            Apply(document.GetElement(elementId), Transform.CreateRotationAtPoint(direction, angle, axis.GetEndPoint(0)));
        }

        /// <summary>
        /// Revit throws when a document is changed outside a transaction and moves hosted elements
        /// with their host. This stub does neither: it changes only this element's location,
        /// instance axes and box.
        /// </summary>
        private static void Apply(Element element, Transform transform)
        {
            if (element == null) throw new ArgumentException("The element is not in the document.");
            switch (element.Location)
            {
                case LocationPoint point:
                    point.Point = transform.OfPoint(point.Point);
                    break;
                case LocationCurve curve:
                    curve.Curve = curve.Curve.CreateTransformed(transform);
                    break;
            }
            if (element is Instance instance)
            {
                instance.Placement.BasisX = transform.OfVector(instance.Placement.BasisX);
                instance.Placement.BasisY = transform.OfVector(instance.Placement.BasisY);
                instance.Placement.BasisZ = transform.OfVector(instance.Placement.BasisZ);
            }
            if (element.Extent != null)
            {
                var outline = new Outline(transform.OfPoint(element.Extent.Min), transform.OfPoint(element.Extent.Max));
                foreach (XYZ corner in Corners(element.Extent)) outline.AddPoint(transform.OfPoint(corner));
                element.Extent = new BoundingBoxXYZ { Min = outline.MinimumPoint, Max = outline.MaximumPoint };
            }
        }

        private static XYZ[] Corners(BoundingBoxXYZ box) => new[]
        {
            new XYZ(box.Min.X, box.Min.Y, box.Min.Z), new XYZ(box.Max.X, box.Min.Y, box.Min.Z),
            new XYZ(box.Min.X, box.Max.Y, box.Min.Z), new XYZ(box.Max.X, box.Max.Y, box.Min.Z),
            new XYZ(box.Min.X, box.Min.Y, box.Max.Z), new XYZ(box.Max.X, box.Min.Y, box.Max.Z),
            new XYZ(box.Min.X, box.Max.Y, box.Max.Z), new XYZ(box.Max.X, box.Max.Y, box.Max.Z),
        };
    }
}
