using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Geometry
{
    /// <summary>
    /// Builds and reads element boxes and outlines.
    /// </summary>
    public static class BoundingBoxUtils
    {
        /// <summary>
        /// Sorts the coordinates of the two corners so that the first holds the smallest of each
        /// and the second the largest.
        /// </summary>
        public static void FixBBoxMinMax(ref XYZ minPoint, ref XYZ maxPoint)
        {
            if (minPoint == null || maxPoint == null)
                return;
            XYZ min = new XYZ(Math.Min(minPoint.X, maxPoint.X), Math.Min(minPoint.Y, maxPoint.Y), Math.Min(minPoint.Z, maxPoint.Z));
            XYZ max = new XYZ(Math.Max(minPoint.X, maxPoint.X), Math.Max(minPoint.Y, maxPoint.Y), Math.Max(minPoint.Z, maxPoint.Z));
            minPoint = min;
            maxPoint = max;
        }

        /// <summary>
        /// The smallest axis-aligned outline holding all points; null for none.
        /// </summary>
        public static Outline GetOutlineFromPoints(XYZ[] points)
        {
            var list = points?.Where(p => p != null).ToList();
            if (list == null || list.Count == 0)
                return null;
            var outline = new Outline(list[0], list[0]);
            foreach (XYZ point in list.Skip(1))
                outline.AddPoint(point);
            return outline;
        }

        /// <summary>
        /// The element's box in model coordinates, seen in the view (or the model when null).
        /// </summary>
        public static BoundingBoxXYZ GetBoundingBox(this Element element, View view = null)
        {
            return element?.get_BoundingBox(view);
        }

        /// <summary>
        /// The outline around the box's corners, in model coordinates; null for no box.
        /// </summary>
        public static Outline GetOutline(this BoundingBoxXYZ box)
        {
            if (box == null)
                return null;
            XYZ a = box.Transform.OfPoint(box.Min), b = box.Transform.OfPoint(box.Max);
            return GetOutlineFromPoints(new[] { a, b });
        }

        /// <summary>
        /// The box as a solid in model coordinates; null for no box or a flat one.
        /// </summary>
        public static Solid GetBoundingBoxAsSolid(this BoundingBoxXYZ box)
        {
            if (box == null || box.Max.Z - box.Min.Z < 1e-9)
                return null;
            Transform t = box.Transform;
            XYZ min = box.Min, max = box.Max;
            XYZ[] corners =
            {
                t.OfPoint(min), t.OfPoint(new XYZ(max.X, min.Y, min.Z)), t.OfPoint(new XYZ(max.X, max.Y, min.Z)), t.OfPoint(new XYZ(min.X, max.Y, min.Z))
            };
            var loop = new CurveLoop();
            for (int i = 0; i < 4; i++)
                loop.Append(Line.CreateBound(corners[i], corners[(i + 1) % 4]));
            return GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { loop }, t.BasisZ, max.Z - min.Z);
        }
    }
}
