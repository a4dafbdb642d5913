using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils.StorageClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Profile;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// A frame together with its host while the frame is rebuilt. The frame takes its host's
    /// directions: it runs from left to right.
    /// </summary>
    public class WallFramingManager
    {
        public WallFramingManager(FramingHost frameHost, TotalFrame frame)
        {
            FrameHost = frameHost;
            Frame = frame;
            var frameInfo = frame.CommonWallFrameInfo;
            frameInfo.FrameV = frameHost.Fv;
            frameInfo.StartToEndDirection = new XYZPoint(frameHost.Fv.LeftToRight);
            frameInfo.EndToStartDirection = new XYZPoint(frameHost.Fv.LeftToRight.Negate());
            frameInfo.FrameHostSlope = frameHost.GetFrameHostSlope();
        }

        public FramingHost FrameHost { get; }

        public TotalFrame Frame { get; }

        /// <summary>
        /// Boxes (the openings') no join stud may be placed in while the frame is rebuilt.
        /// </summary>
        public List<BoundingBoxXYZ> ProtectionBounds { get; set; } = new List<BoundingBoxXYZ>();

        /// <summary>
        /// The outline of the frame's layer, drawn in plan at the base of the host.
        /// </summary>
        public HostObjectProfileInLayer FrameHostProfile
        {
            get
            {
                var baseLevel = FrameHost.GetParentHostOrMainElement().get_BoundingBox(null)?.Min.Z ?? 0;
                return new HostObjectProfileInLayer(Plane.CreateByNormalAndOrigin(XYZ.BasisZ, new XYZ(0, 0, baseLevel)), Frame.GetCurrentLayerWidth());
            }
        }

        /// <summary>
        /// The plane the frame is laid out on: facing the host's normal, through the host's
        /// location line (the middle of its box for hosts without one).
        /// </summary>
        public Plane DatumPlane
        {
            get
            {
                var host = FrameHost.GetParentHostOrMainElement();
                var origin = (host.Location as LocationCurve)?.Curve.GetEndPoint(0);
                if (origin == null)
                {
                    var box = host.get_BoundingBox(null);
                    origin = (box.Min + box.Max) / 2;
                }

                return Plane.CreateByNormalAndOrigin(FrameHost.Fv.Normal, origin);
            }
        }
    }
}
