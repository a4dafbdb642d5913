/*
 * Orders faces along a direction by testing which side of the second face's plane the first face
 * lies on. Only one sample point of face1 and the normal of face2 take part in the test.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;
using EvmeVik.Geometry.Comparers;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Comparers.Compasrison
{
    public class FaceOrderByNormalComparer : IComparer<Face>
    {
        private PointOrderComparer _pointComparer;

        public FaceOrderByNormalComparer(XYZ direction)
        {
            Direction = direction;
            _pointComparer = new PointOrderComparer(direction);
        }

        public XYZ Direction { get; private set; }

        public int Compare(Face face1, Face face2)
        {
            XYZ firstPointOfFace = face1.Evaluate(UV.Zero);
            // The plane passes through face2's point at UV (0,0) and uses face2's normal there, so
            // a curved face is replaced by that local plane.
            Plane plane = PlaneUtils.NewPlane(face2.ComputeNormal(UV.Zero), face2.Evaluate(UV.Zero));
            XYZ firstPointOfFace2ProjectedOnPlane = ProjectionUtils.PointProjectionOnPlane(plane, firstPointOfFace);

            // Comparing the point with its own projection keeps only the offset normal to face2,
            // so sideways distance along the plane does not change the order.
            return _pointComparer.Compare(firstPointOfFace,
                                          firstPointOfFace2ProjectedOnPlane);
        }
    }
}
