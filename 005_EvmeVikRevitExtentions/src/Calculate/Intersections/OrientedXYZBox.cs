using Autodesk.Revit.DB;

namespace EvmeVik.Revit.Extentions.Calculate.Intersections
{
    /// <summary>
    /// A box turned in space: Min and Max in the coordinates of Transform.
    /// </summary>
    public class OrientedXYZBox
    {
        public OrientedXYZBox(Transform transform, XYZ min, XYZ max)
        {
            Transform = transform;
            Min = min;
            Max = max;
        }

        public Transform Transform { get; private set; }

        public XYZ Min { get; private set; }

        public XYZ Max { get; private set; }
    }
}
