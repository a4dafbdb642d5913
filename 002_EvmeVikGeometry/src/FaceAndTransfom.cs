using Autodesk.Revit.DB;

namespace EvmeVik.Geometry
{
    /// <summary>
    /// A face with the transform that brings it into model coordinates (an instance's, or null
    /// for a face already there).
    /// </summary>
    public class FaceAndTransfom
    {
        public FaceAndTransfom(Face face, Transform transform)
        {
            Face = face;
            Transform = transform;
        }

        public Face Face { get; }

        public Transform Transform { get; }
    }
}
