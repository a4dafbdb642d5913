using Autodesk.Revit.DB;

namespace EvmeVik.Geometry
{
    /// <summary>
    /// Transforms between project and shared coordinates and for shapes.
    /// </summary>
    public static class TransformUtils
    {
        /// <summary>
        /// The point taken from project into shared coordinates of the document's active project
        /// location, or back when inverse.
        /// </summary>
        public static XYZ TransformPointByProjectLocation(XYZ point, Document document, bool inverse)
        {
            Transform transform = document.ActiveProjectLocation.GetTotalTransform();
            return inverse ? transform.Inverse.OfPoint(point) : transform.OfPoint(point);
        }

        /// <summary>
        /// A direct shape has no placement of its own: its transform is the model axes moved to
        /// the centre of its box (the identity when it has no box).
        /// </summary>
        public static Transform GetTransformForDirectShape(DirectShape shape)
        {
            BoundingBoxXYZ box = shape?.get_BoundingBox(null);
            if (box == null)
                return Transform.Identity;
            return Transform.CreateTranslation(box.Transform.OfPoint((box.Min + box.Max) / 2));
        }
    }
}
