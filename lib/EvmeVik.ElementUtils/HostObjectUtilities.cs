using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Reads the thickness and faces of hosts (walls, floors, ceilings, roofs).
    /// </summary>
    public static class HostObjectUtilities
    {
        /// <summary>
        /// The host's thickness: its width or thickness parameter when it has one, else its
        /// extent across its face (along a wall's orientation, vertically for other hosts); 0 when
        /// neither can be read.
        /// </summary>
        public static double GetHostThickness(this Element host)
        {
            if (host == null)
                return 0;
            foreach (BuiltInParameter parameter in new[] { BuiltInParameter.WALL_ATTR_WIDTH_PARAM, BuiltInParameter.FLOOR_ATTR_THICKNESS_PARAM, BuiltInParameter.ROOF_ATTR_THICKNESS_PARAM, BuiltInParameter.CEILING_THICKNESS })
            {
                Parameter p = host.get_Parameter(parameter);
                if (p != null && p.HasValue && p.AsDouble() > 0)
                    return p.AsDouble();
            }
            BoundingBoxXYZ box = host.get_BoundingBox(null);
            if (box == null)
                return 0;
            XYZ across = (host as Wall)?.Orientation ?? XYZ.BasisZ;
            XYZ size = box.Max - box.Min;
            return Math.Abs(size.X * across.X) + Math.Abs(size.Y * across.Y) + Math.Abs(size.Z * across.Z);
        }

        /// <summary>
        /// The host's type (wall, floor, roof type); null when it has none.
        /// </summary>
        public static HostObjAttributes GetHostObjectType(this HostObject host)
        {
            return host.Document.GetElement(host.GetTypeId()) as HostObjAttributes;
        }

        /// <summary>
        /// True for a curtain wall.
        /// </summary>
        public static bool IsCurtainWall(HostObject host)
        {
            return host is Wall wall && wall.WallType?.Kind == WallKind.Curtain;
        }

        /// <summary>
        /// The face openings are measured on: a wall's largest exterior face, another host's
        /// largest face turned up; null when there is none.
        /// </summary>
        public static Face GetFaceForOpeningAnalysis(Element host, Options options)
        {
            XYZ side = (host as Wall)?.Orientation ?? XYZ.BasisZ;
            return SolidUtilities.GetSolids(host)
                .SelectMany(s => s.Faces.Cast<Face>())
                .Where(f => FaceUtils.GetNormal(f) != null && FaceUtils.GetNormal(f).DotProduct(side) > 1e-6)
                .OrderByDescending(f => FaceUtils.GetNormal(f).DotProduct(side))
                .ThenByDescending(f => f.Area)
                .FirstOrDefault();
        }

        /// <summary>
        /// The curved face of the cylinder the arc lies on (its axis the arc's normal through
        /// its centre), cut from a solid swept one foot up from the arc; null when the geometry
        /// gives no curved face.
        /// </summary>
        public static CylindricalFace GetCylindricalFaceOnArc(Arc arc)
        {
            if (arc == null)
                return null;
            var loop = new CurveLoop();
            loop.Append(arc);
            loop.Append(Line.CreateBound(arc.GetEndPoint(1), arc.GetEndPoint(0)));
            Solid solid = GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { loop }, arc.Normal, 1);
            return solid?.Faces.OfType<CylindricalFace>().FirstOrDefault();
        }
    

        /// <summary>
        /// The direction a host object rises in along its face: up for a wall, up the slope of
        /// a floor's or roof's top face; null for a flat one.
        /// </summary>
        public static XYZ GetHostObjectBottomToTopVector(this HostObject host)
        {
            if (host is Wall)
                return XYZ.BasisZ;
            return UpSlope(host);
        }

        /// <summary>
        /// The direction the roof rises in (up the slope of its top face); null for a flat roof.
        /// </summary>
        public static XYZ GetSlopeArrowDirection(this RoofBase roof)
        {
            return UpSlope(roof);
        }

        /// <summary>
        /// The point the host object is laid out from: the start of its location line, else the
        /// origin of its top face, else the low corner of its box.
        /// </summary>
        public static XYZ GetHostObjectOrigin(this HostObject host)
        {
            if (host?.Location is LocationCurve location)
                return location.Curve.GetEndPoint(0);
            return host.GetBiggestFaceByDirection(XYZ.BasisZ, false)?.Origin ?? host.get_BoundingBox(null)?.Min;
        }

        /// <summary>
        /// True for a floor or roof whose top has been shape-edited (it no longer lies in one
        /// plane), so that its frame is laid level.
        /// </summary>
        public static bool IsSlabShapeEditedAndFrameHorizontally(this HostObject host)
        {
            if (!(host is Floor || host is RoofBase))
                return false;
            var topFaces = SolidUtilities.GetSolids(host).SelectMany(s => s.Faces.OfType<PlanarFace>())
                .Where(f => f.FaceNormal.Z > 1e-6).Select(f => f.FaceNormal).ToList();
            return topFaces.Any(n => !n.IsAlmostEqualTo(topFaces[0], 1e-6));
        }

        private static XYZ UpSlope(HostObject host)
        {
            XYZ normal = host?.GetBiggestFaceByDirection(XYZ.BasisZ, false)?.FaceNormal;
            if (normal == null)
                return null;
            XYZ up = XYZ.BasisZ - normal * normal.Z;
            return up.GetLength() < 1e-6 ? null : up.Normalize();
        }
}
}
