using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Geometry.Extensions;

namespace EvmeVik.Geometry
{
    /// <summary>
    /// Structural framing: a beam's axis, its side directions and section size, its centre
    /// line, and where a line crosses its outer sides.
    /// </summary>
    public static class BeamUtils
    {
        private const double Tolerance = 1e-6;

        /// <summary>
        /// The unit direction of the beam's location line; null when it has none.
        /// </summary>
        public static XYZ GetBeamLocationLineVector(Element beam)
        {
            return (LocationUtils.GetLocationCurveCurve(beam) as Line)?.Direction.Normalize();
        }

        /// <summary>
        /// The beam's section directions: widthSide level and across the axis, heightSide
        /// across the axis and up (for a vertical member, its hand and facing).
        /// </summary>
        public static void GetSideVectors(Element beam, out XYZ widthSide, out XYZ heightSide)
        {
            widthSide = null;
            heightSide = null;
            XYZ axis = GetBeamLocationLineVector(beam);
            if (axis == null)
                return;
            XYZ level = XYZ.BasisZ.CrossProduct(axis);
            if (level.GetLength() < Tolerance)
            {
                widthSide = (beam as FamilyInstance)?.HandOrientation ?? XYZ.BasisX;
                heightSide = axis.CrossProduct(widthSide).Normalize();
                return;
            }
            widthSide = level.Normalize();
            heightSide = axis.CrossProduct(widthSide).Normalize();
        }

        /// <summary>
        /// The section's height: the "h" parameter of the beam or its type; 0 when neither has it.
        /// </summary>
        public static double GetH(this Element beam)
        {
            return ReadSize(beam, "h");
        }

        /// <summary>
        /// The section's width: the "b" parameter of the beam or its type; 0 when neither has it.
        /// </summary>
        public static double GetB(this Element beam)
        {
            return ReadSize(beam, "b");
        }

        /// <summary>
        /// The width and height of the beam's solids across its axis (along its side vectors).
        /// </summary>
        public static void GetBeamWHbySolid(Element beam, ref double width, ref double height)
        {
            GetSideVectors(beam, out XYZ widthSide, out XYZ heightSide);
            List<XYZ> points = GetSolidPoints(beam);
            if (widthSide == null || points.Count == 0)
                return;
            width = Extent(points, widthSide);
            height = Extent(points, heightSide);
        }

        /// <summary>
        /// The beam's axis through the middle of its section. With byGeometry, its ends are where
        /// the solids end along the axis; else those of the location line. Without solids, the
        /// location curve itself.
        /// </summary>
        public static Curve GetCenterLine(Element beam, bool byGeometry)
        {
            Curve location = LocationUtils.GetLocationCurveCurve(beam);
            List<XYZ> points = GetSolidPoints(beam);
            if (!(location is Line line) || points.Count == 0)
                return location;
            GetSideVectors(beam, out XYZ widthSide, out XYZ heightSide);
            XYZ start = line.GetEndPoint(0), axis = line.Direction.Normalize();
            XYZ shift = widthSide * (Middle(points, widthSide) - start.DotProduct(widthSide))
                + heightSide * (Middle(points, heightSide) - start.DotProduct(heightSide));
            double from = 0, to = line.Length;
            if (byGeometry)
            {
                from = points.Min(p => (p - start).DotProduct(axis));
                to = points.Max(p => (p - start).DotProduct(axis));
            }
            return to - from < Tolerance ? location : Line.CreateBound(start + shift + axis * from, start + shift + axis * to);
        }

        /// <summary>
        /// The curve a beam is located by: its centre line between the ends of its solids.
        /// </summary>
        public static Curve GetLocationCurveForBeam(this Element beam)
        {
            return GetCenterLine(beam, true);
        }

        /// <summary>
        /// True when the line runs along the beam's location line (parallel to it and on it).
        /// </summary>
        public static bool CheckLocationLineColinearityWithBeamLocationLine(Line line, Element beam)
        {
            if (!(LocationUtils.GetLocationCurveCurve(beam) is Line beamLine) || line == null)
                return false;
            XYZ axis = beamLine.Direction.Normalize();
            if (axis.CrossProduct(line.Direction.Normalize()).GetLength() > Tolerance)
                return false;
            XYZ offset = line.GetEndPoint(0) - beamLine.GetEndPoint(0);
            return (offset - axis * offset.DotProduct(axis)).GetLength() < 0.001;
        }

        /// <summary>
        /// Where the line enters and leaves the beam through its sides (faces along the axis):
        /// the first and last crossing along the line, each with its face (and the identity
        /// transform, the faces being in model coordinates). The lists are filled anew.
        /// </summary>
        public static void GetOuterIntersectionDataFromBeam(UIApplication uiApp, Element beam, Line line,
            ref List<XYZ> intersectingPoints, ref List<Tuple<Face, Transform>> intersectingFaces)
        {
            intersectingPoints = new List<XYZ>();
            intersectingFaces = new List<Tuple<Face, Transform>>();
            XYZ axis = GetBeamLocationLineVector(beam);
            if (axis == null || line == null)
                return;
            var crossings = new List<Tuple<double, Face, XYZ>>();
            foreach (PlanarFace face in SolidUtilities.GetSolids(beam).SelectMany(s => s.Faces.OfType<PlanarFace>()))
            {
                if (Math.Abs(face.FaceNormal.DotProduct(axis)) > Tolerance)
                    continue;
                foreach (XYZ point in line.GetIntersectionPoint(face))
                    crossings.Add(Tuple.Create((point - line.GetEndPoint(0)).DotProduct(line.Direction), (Face)face, point));
            }
            if (crossings.Count == 0)
                return;
            crossings = crossings.OrderBy(c => c.Item1).ToList();
            foreach (var crossing in crossings.Count == 1 ? crossings : new List<Tuple<double, Face, XYZ>> { crossings.First(), crossings.Last() })
            {
                intersectingPoints.Add(crossing.Item3);
                intersectingFaces.Add(Tuple.Create(crossing.Item2, Transform.Identity));
            }
        }

        private static double ReadSize(Element beam, string name)
        {
            if (beam == null)
                return 0;
            Parameter parameter = beam.LookupParameter(name) ?? beam.Document?.GetElement(beam.GetTypeId())?.LookupParameter(name);
            return parameter != null && parameter.HasValue && parameter.StorageType == StorageType.Double ? parameter.AsDouble() : 0;
        }

        private static List<XYZ> GetSolidPoints(Element beam)
        {
            return SolidUtilities.GetSolids(beam).GetFaces().GetPointsOfFaceEadges();
        }

        private static double Extent(List<XYZ> points, XYZ direction)
        {
            return points.Max(p => p.DotProduct(direction)) - points.Min(p => p.DotProduct(direction));
        }

        private static double Middle(List<XYZ> points, XYZ direction)
        {
            return (points.Max(p => p.DotProduct(direction)) + points.Min(p => p.DotProduct(direction))) / 2;
        }
    }
}
