/*
 * Holds two pairs of bounding planes, one for height and one for width, and uses them to extend
 * curves and clamp crop bounds. A curve is lengthened by whichever pair its direction is parallel
 * to. A crop bound lying outside a pair is moved onto that pair's nearer plane.
 */
using Autodesk.Revit.DB;

using EvmeVik.Geometry;


namespace EvmeVik.WorkshopDrawings.Model
{
    public class HeightAndWidthBoundingPlanes
    {
        public TwoBoundingPlanes Height;
        public TwoBoundingPlanes Width;

        public HeightAndWidthBoundingPlanes(TwoBoundingPlanes height, TwoBoundingPlanes width)
        {
            this.Height = height;
            this.Width = width;
        }

        /// <summary>
        /// The input curve comes back unchanged when its direction matches neither pair's
        /// first-plane normal, or when any step throws.
        /// </summary>
        public Curve LengthenCurveEndPointToBound(Curve curve, int endPoint)
        {
            try
            {
                var curveVector = VectorUtils.GetVectorOfCurve(curve);

                if (VectorUtils.IsVectorsEqualAnySide(curveVector, this.Height.Plane1.Normal))
                    return this.Height.LengthenCurveEndPointToBound(curve, endPoint);
                else if (VectorUtils.IsVectorsEqualAnySide(curveVector, this.Width.Plane1.Normal))
                    return this.Width.LengthenCurveEndPointToBound(curve, endPoint);
            }
            catch { }

            return curve;
        }

        /// <summary>
        /// Changes the given bounds in place: left and right are checked against Width, bottom and
        /// top against Height.
        /// </summary>
        public void Crop(FourBoundingPlanes bounds)
        {
            if (bounds != null)
            {
                bounds.Left = TakeCropBoundIfPlaneNotInsideCrop(this.Width, bounds.Left);
                bounds.Right = TakeCropBoundIfPlaneNotInsideCrop(this.Width, bounds.Right);

                bounds.Bottom = TakeCropBoundIfPlaneNotInsideCrop(this.Height, bounds.Bottom);
                bounds.Top = TakeCropBoundIfPlaneNotInsideCrop(this.Height, bounds.Top);
            }
        }


        private Plane TakeCropBoundIfPlaneNotInsideCrop(TwoBoundingPlanes cropPlanes, Plane plane)
        {
            if (cropPlanes.IsPointBetweenBounds(plane?.Origin, true) == false)
            {
                // The outside plane keeps its normal, but its origin is projected onto the closer
                // bounding plane.
                var origin = cropPlanes.ProjectOnCloserPlane(plane.Origin);
                return Plane.CreateByNormalAndOrigin(plane.Normal, origin);
            }

            return plane;
        }
    }
}
