using Autodesk.Revit.DB;
using EvmeVik.GeometryAnalyzer.Providers.FrameVectorsProviders;

namespace EvmeVik.GeometryAnalyzer.ValueObjects
{
    /// <summary>
    /// The three directions of a frame seen from its front: the normal towards the viewer, left
    /// to right and bottom to top.
    /// </summary>
    public class FrameVectorBase
    {
        public XYZ Normal { get; set; }
        public XYZ LeftToRight { get; set; }
        public XYZ BottomToTop { get; set; }

        public static FrameVectorBase Create(XYZ normal, XYZ leftToRight, XYZ bottomToTop)
        {
            return new FrameVectorBase
            {
                Normal = normal?.Normalize(),
                LeftToRight = leftToRight?.Normalize(),
                BottomToTop = bottomToTop?.Normalize()
            };
        }

        /// <summary>
        /// The frame of a transform: X left to right, Z bottom to top and Y taken as the normal;
        /// flipped, the frame is seen from the other side (normal and left to right reversed).
        /// </summary>
        public static FrameVectorBase FromTransform(Transform transform, bool flipFront)
        {
            var vectors = Create(transform.BasisY.Negate(), transform.BasisX, transform.BasisZ);
            if (flipFront)
            {
                vectors.Normal = vectors.Normal.Negate();
                vectors.LeftToRight = vectors.LeftToRight.Negate();
            }
            return vectors;
        }

        /// <summary>
        /// The frame of an element: a wall faces its exterior, anything else faces up.
        /// </summary>
        public static FrameVectorBase Get(Element element)
        {
            return new HostObjectFrameVectorsProvider().Provide(element);
        }

        /// <summary>
        /// The six side directions, the front being the given direction.
        /// </summary>
        public PositionVectors GetPV(XYZ front)
        {
            return new PositionVectors
            {
                Left = LeftToRight.Negate(),
                Right = LeftToRight,
                Bottom = BottomToTop.Negate(),
                Top = BottomToTop,
                Front = front,
                Back = front.Negate()
            };
        }

        /// <summary>
        /// A transform looking at the front: X left to right, Y bottom to top, Z the normal.
        /// </summary>
        public Transform ToTransform()
        {
            Transform transform = Transform.Identity;
            transform.BasisX = LeftToRight;
            transform.BasisY = BottomToTop;
            transform.BasisZ = Normal;
            return transform;
        }

        /// <summary>
        /// As ToTransform, looking from the back: left to right and the normal reversed.
        /// </summary>
        public Transform ToFlipedFrontViewTransform()
        {
            Transform transform = Transform.Identity;
            transform.BasisX = LeftToRight.Negate();
            transform.BasisY = BottomToTop;
            transform.BasisZ = Normal.Negate();
            return transform;
        }
    }
}
