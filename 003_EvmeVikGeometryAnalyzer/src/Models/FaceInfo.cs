using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;
using EvmeVik.Geometry.Extensions;

namespace EvmeVik.GeometryAnalyzer.Models
{
    /// <summary>
    /// A face of an element with its reference, the element and the transform of the geometry it
    /// was read from; its normal, plane, centre and edges are read from the face as it is.
    /// </summary>
    public class FaceInfo
    {
        private List<Curve> _notConnectedEdgesAsCurves;

        public FaceInfo(Face f, Reference r, Element e) : this(f, r, e, Transform.Identity)
        {
        }

        public FaceInfo(Face f, Reference r, Element e, Transform t)
        {
            F = f;
            R = r;
            E = e;
            T = t ?? Transform.Identity;
        }

        public Face F { get; }
        public Reference R { get; }
        public Element E { get; }
        public Transform T { get; }
        public string GUID { get; } = Guid.NewGuid().ToString();

        /// <summary>
        /// The normal of a planar face; null for a curved one.
        /// </summary>
        public XYZ N => FaceUtils.GetNormal(F);

        /// <summary>
        /// The plane of a planar face; null for a curved one.
        /// </summary>
        public Plane P => FaceUtils.GetPlane(F);

        /// <summary>
        /// The average of the face's edge end points.
        /// </summary>
        public XYZ C => EdgesAllAsCurves.GetAllPoints().GetMeanPoint();

        public List<Edge> EdgesAll
        {
            get
            {
                var edges = new List<Edge>();
                foreach (EdgeArray loop in F.EdgeLoops)
                    edges.AddRange(loop.Cast<Edge>());
                return edges;
            }
        }

        public List<Curve> EdgesAllAsCurves => EdgesAll.Select(e => e.AsCurve()).ToList();

        /// <summary>
        /// The edges not shared with another face of the same set (JoinedFacesInfo fills it); all
        /// edges until then.
        /// </summary>
        public List<Curve> NotConnectedEdgesAsCurves
        {
            get => _notConnectedEdgesAsCurves ?? EdgesAllAsCurves;
            set => _notConnectedEdgesAsCurves = value;
        }

        /// <summary>
        /// The faces the curve crosses with the crossing points; as unbound, the curve's extension
        /// counts too.
        /// </summary>
        public static List<Tuple<FaceInfo, List<XYZ>>> FindIntersections(Curve curve, List<FaceInfo> faces, bool asUnbound = false)
        {
            var result = new List<Tuple<FaceInfo, List<XYZ>>>();
            if (curve == null || faces == null)
                return result;
            Curve tested = curve;
            if (asUnbound && curve.IsBound)
            {
                tested = curve.Clone();
                tested.MakeUnbound();
            }
            foreach (FaceInfo face in faces.Where(f => f?.F != null))
            {
                var points = IntersectionUtils.FindIntersectionMethod(tested, face.F);
                if (points != null && points.Count > 0)
                    result.Add(Tuple.Create(face, points));
            }
            return result;
        }

        /// <summary>
        /// As FindIntersections, but against the whole planes of planar faces (and the whole
        /// cylinders of curved ones), not only inside their edges.
        /// </summary>
        public static List<Tuple<FaceInfo, List<XYZ>>> FindIntersectionsByFacePlanes(Curve curve, List<FaceInfo> faces, bool asUnbound = false)
        {
            var result = new List<Tuple<FaceInfo, List<XYZ>>>();
            if (curve == null || faces == null)
                return result;
            foreach (FaceInfo face in faces.Where(f => f?.F != null))
            {
                List<XYZ> points = null;
                if (face.P != null)
                {
                    XYZ point = IntersectionUtils.CurvePlaneIntersection(curve, face.P, asUnbound);
                    if (point != null)
                        points = new List<XYZ> { point };
                }
                else if (face.F is CylindricalFace)
                {
                    Curve tested = curve.Clone();
                    if (asUnbound)
                        tested.MakeUnbound();
                    points = IntersectionUtils.FindIntersectionMethod(tested, face.F);
                }
                if (points != null && points.Count > 0)
                    result.Add(Tuple.Create(face, points));
            }
            return result;
        }

        /// <summary>
        /// The faces of the host on one side: a wall's exterior or interior faces (those facing
        /// along or against its orientation), a floor's, ceiling's or roof's top (Finish2) or bottom
        /// (Finish1) faces.
        /// </summary>
        public static List<FaceInfo> GetFacesInfo(HostObject host, LayerType layer)
        {
            var result = new List<FaceInfo>();
            if (host == null)
                return result;
            XYZ side;
            switch (layer)
            {
                case LayerType.Exterior:
                case LayerType.Wall_Exterior:
                    side = (host as Wall)?.Orientation;
                    break;
                case LayerType.Interior:
                case LayerType.Wall_Interior:
                    side = (host as Wall)?.Orientation?.Negate();
                    break;
                case LayerType.Finish2:
                    side = XYZ.BasisZ;
                    break;
                default:
                    side = XYZ.BasisZ.Negate();
                    break;
            }
            if (side == null)
                return result;
            foreach (Solid solid in SolidUtilities.GetSolids(host))
            {
                foreach (Face face in solid.Faces)
                {
                    XYZ normal = FaceUtils.GetNormal(face);
                    // A sloped roof face still counts as its top when it faces upwards.
                    bool facesSide = normal != null && (host is Wall ? normal.IsAlmostEqualTo(side, 1e-6) : normal.DotProduct(side) > 1e-6);
                    if (facesSide)
                        result.Add(new FaceInfo(face, face.Reference, host));
                }
            }
            return result;
        }

        /// <summary>
        /// All faces of the element. Its geometry is read in model coordinates here, so the
        /// transform is left as it is given (the identity for callers that start from it).
        /// </summary>
        public static List<FaceInfo> GetFacesAll(Element element, ref Transform transform, bool includeNonVisibleObjects)
        {
            var result = new List<FaceInfo>();
            foreach (Solid solid in SolidUtilities.GetSolids(element))
            {
                foreach (Face face in solid.Faces)
                    result.Add(new FaceInfo(face, face.Reference, element, transform));
            }
            return result;
        }

        /// <summary>
        /// The direction across the slope within the face's plane: slope × normal, the slope first
        /// laid onto the plane.
        /// </summary>
        public static void DefineRightDirectionVectorByFacePlaneAndSlopeDirection(FaceInfo faceInfo, Plane plane, XYZ slopeDirection, ref XYZ rightDirection)
        {
            XYZ normal = (plane?.Normal ?? faceInfo.N).Normalize();
            XYZ slope = VectorUtils.GetVectorOnPlane(slopeDirection, Plane.CreateByNormalAndOrigin(normal, XYZ.Zero));
            rightDirection = slope.CrossProduct(normal).Normalize();
        }

        /// <summary>
        /// The slope (Z laid onto the face's plane, pointing up) and the direction across it.
        /// </summary>
        public static void DefineSlopeAndRightDirectionVectorsByFacePlaneAndBasisZ(FaceInfo faceInfo, Plane plane, ref XYZ slopeDirection, ref XYZ rightDirection)
        {
            XYZ normal = (plane?.Normal ?? faceInfo.N).Normalize();
            slopeDirection = XYZ.Zero.GetSlopeVector(normal);
            DefineRightDirectionVectorByFacePlaneAndSlopeDirection(faceInfo, plane, slopeDirection, ref rightDirection);
        }
    }
}
