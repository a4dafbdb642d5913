using Autodesk.Revit.DB;
using EvmeVik.Geometry;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Profile
{
    /// <summary>
    /// The plane a frame is laid out on; members' lines and profile points are brought onto it.
    /// </summary>
    public class FrameDatumPlane
    {
        public FrameDatumPlane(Plane plane)
        {
            Plane = plane;
        }

        public Plane Plane { get; }

        /// <summary>
        /// The point moved onto the plane along its normal.
        /// </summary>
        public XYZ PushPointsOnPlane(XYZ point)
        {
            return ProjectionUtils.PointProjectionOnPlane(Plane, point);
        }
    }
}
