using Autodesk.Revit.DB;
using EvmeVik.Geometry;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Profile.ArcModel
{
    /// <summary>
    /// The directions of a frame at one of its points: X across the wall (its normal there), Y
    /// along it.
    /// </summary>
    public class FrameVectorsAtPoint
    {
        public FrameVectorsAtPoint(XYZ xVector, XYZ yVector)
        {
            XVector = xVector;
            YVector = yVector;
        }

        public XYZ XVector { get; }

        public XYZ YVector { get; }

        /// <summary>
        /// On a straight host the given directions hold everywhere. On an arc the normal at the
        /// point is the radius through it and the direction along it the tangent, each turned
        /// the way the given ones point.
        /// </summary>
        public static FrameVectorsAtPoint GetVectorsAtPointWhenConnectedToOtherFrame(FramingHost frameHost, XYZ point, XYZ alongWall, XYZ normal)
        {
            if (!(frameHost.ParentHost?.GetLocationCurveCurve() is Arc arc))
                return new FrameVectorsAtPoint(normal, alongWall);

            var radial = new XYZ(point.X - arc.Center.X, point.Y - arc.Center.Y, 0).Normalize();
            if (radial.DotProduct(normal) < 0)
                radial = radial.Negate();
            var tangent = XYZ.BasisZ.CrossProduct(radial);
            if (tangent.DotProduct(alongWall) < 0)
                tangent = tangent.Negate();
            return new FrameVectorsAtPoint(radial, tangent);
        }
    }
}
