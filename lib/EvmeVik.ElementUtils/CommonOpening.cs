using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.ElementExtentions;
using EvmeVik.Geometry;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Geometry shared by the openings of every host: where a line crosses the planes of the
    /// host's main faces, the faces an opening is placed on, its turn in the face and its size
    /// across a slanted crossing.
    /// </summary>
    public static class CommonOpening
    {
        /// <summary>
        /// Where the line crosses the planes of the host's two main faces (a wall's sides, a
        /// floor's or roof's top and bottom), the faces taken as unbounded planes; the points in
        /// order along the line.
        /// </summary>
        public static void FindIntersectionDataByPlanes(UIApplication uiApp, Element host, Line line, ref List<XYZ> intersectionPoints)
        {
            var faces = new List<Face>();
            FindIntersectionDataByPlanes(host, ref faces, line, ref intersectionPoints);
        }

        /// <summary>
        /// As the other form; the faces crossed are handed back too, in the order of the points.
        /// </summary>
        public static void FindIntersectionDataByPlanes(Element host, ref List<Face> intersectingFaces, Line line, ref List<XYZ> intersectionPoints)
        {
            var crossings = new List<Tuple<double, Face, XYZ>>();
            if (host != null && line != null)
            {
                foreach (PlanarFace face in GetMainFaces(host))
                {
                    XYZ point = IntersectionUtils.CurvePlaneIntersection(line, FaceUtils.GetPlane(face), false);
                    if (point != null)
                        crossings.Add(Tuple.Create((point - line.GetEndPoint(0)).DotProduct(line.Direction), (Face)face, point));
                }
            }
            crossings = crossings.OrderBy(c => c.Item1).ToList();
            intersectingFaces = crossings.Select(c => c.Item2).ToList();
            intersectionPoints = crossings.Select(c => c.Item3).ToList();
        }

        /// <summary>
        /// True when the row's element is an opening (a family instance standing in a wall,
        /// floor, roof or ceiling) rather than the element that cuts it.
        /// </summary>
        public static bool IsOpening(ElementInfoCS elementInfo)
        {
            return elementInfo?.Element is FamilyInstance instance && instance.Host is HostObject;
        }

        /// <summary>
        /// The turn (radians, 0 to pi) that brings the instance's width direction onto the
        /// vector, about its facing.
        /// </summary>
        public static double GetFamilyRotateAngle(XYZ widthVector, FamilyInstance instance)
        {
            if (widthVector == null || instance == null)
                return 0;
            double angle = instance.HandOrientation.AngleOnPlaneTo(widthVector, instance.FacingOrientation) % Math.PI;
            return Math.PI - angle < 1e-9 ? 0 : angle;
        }

        /// <summary>
        /// From the two faces crossed (the first the one the opening goes on), the normal of the
        /// first, a point on it (the top) and a point on the second (the bottom), each in model
        /// coordinates.
        /// </summary>
        public static void ExtractTopBottomFacesForPlaneCreation(List<Tuple<Face, Transform>> faces, ref XYZ insertionFaceNormal,
            ref XYZ baseFaceTopPoint, ref XYZ baseFaceBottomPoint)
        {
            if (faces == null || faces.Count < 2)
                return;
            Transform top = faces[0].Item2 ?? Transform.Identity, bottom = faces[1].Item2 ?? Transform.Identity;
            XYZ normal = faces[0].Item1?.ComputeNormal(new UV());
            XYZ topPoint = PointOn(faces[0].Item1), bottomPoint = PointOn(faces[1].Item1);
            if (normal == null || topPoint == null || bottomPoint == null)
                return;
            insertionFaceNormal = top.OfVector(normal).Normalize();
            baseFaceTopPoint = top.OfPoint(topPoint);
            baseFaceBottomPoint = bottom.OfPoint(bottomPoint);
        }

        /// <summary>
        /// For a floor or roof: the top one of the faces crossed (the one with the highest
        /// crossing point), the point moved to that crossing; null when faces and points do not
        /// pair up.
        /// </summary>
        public static Face GetPointAndFaceForRoofFloor(List<Face> faces, List<XYZ> points, ref XYZ point)
        {
            if (faces == null || points == null || faces.Count == 0 || faces.Count != points.Count)
                return null;
            int top = Enumerable.Range(0, points.Count).OrderByDescending(i => points[i].Z).First();
            point = points[top];
            return faces[top];
        }

        /// <summary>
        /// The opening's width and height for an element crossing the host at a slant, from the
        /// element's half sizes: each side is twice the half size seen at the slant (size / cos)
        /// plus the shift of the crossing across the host's thickness (delta).
        /// </summary>
        public static void GetWHRecalculated(double object_width, double object_height, double delta_height, double delta_width,
            double hostThickness, out double width, out double height)
        {
            width = Recalculated(object_width, delta_width, hostThickness);
            height = Recalculated(object_height, delta_height, hostThickness);
        }

        private static double Recalculated(double size, double delta, double thickness)
        {
            if (delta <= 0.001)
                return size * 2;
            double slanted = thickness > 0.001 ? size * Math.Sqrt(thickness * thickness + delta * delta) / thickness : size;
            return slanted * 2 + delta;
        }

        /// <summary>
        /// The host's largest face each way along its main direction: a wall's orientation, else
        /// the normal of its largest planar face.
        /// </summary>
        private static List<PlanarFace> GetMainFaces(Element host)
        {
            XYZ direction = (host as Wall)?.Orientation
                ?? SolidUtilities.GetSolids(host).SelectMany(s => s.Faces.OfType<PlanarFace>()).OrderByDescending(f => f.Area).FirstOrDefault()?.FaceNormal;
            if (direction == null)
                return new List<PlanarFace>();
            return new[] { host.GetBiggestFaceByDirection(direction, false), host.GetBiggestFaceByDirection(direction.Negate(), false) }
                .Where(f => f != null).ToList();
        }

        private static XYZ PointOn(Face face)
        {
            return face is PlanarFace planar ? planar.Origin : face?.Evaluate(new UV());
        }
    }
}
