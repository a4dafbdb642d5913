/*
 * Tests whether a bound line segment passes through any of several oriented boxes. For each box,
 * the segment is moved into the box's own coordinates, where the box runs from Min to Max along
 * the axes, and its parameter range is clipped against the three pairs of faces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.Extentions.Calculate.Intersections
{
    public static class OrientedXyzBoxUtils
    {
        private const double Tolerance = 1e-9;

        /// <summary>
        /// True when the bound line passes through any of the boxes; with includeTouching a line
        /// that only touches a box's surface counts as well.
        /// </summary>
        public static bool IsLineIntersectingBoxes(Line line, List<OrientedXYZBox> boxes, bool includeTouching)
        {
            if (line == null || boxes == null)
                return false;
            return boxes.Where(x => x != null).Any(box => IsLineIntersectingBox(line, box, includeTouching));
        }

        private static bool IsLineIntersectingBox(Line line, OrientedXYZBox box, bool includeTouching)
        {
            // Min and Max are in box coordinates, so the end points are mapped there; the segment
            // is then start + t·direction for t from 0 to 1.
            Transform toBox = box.Transform.Inverse;
            XYZ start = toBox.OfPoint(line.GetEndPoint(0));
            XYZ direction = toBox.OfPoint(line.GetEndPoint(1)) - start;
            double enter = 0;
            double leave = 1;
            double[] p = { start.X, start.Y, start.Z };
            double[] d = { direction.X, direction.Y, direction.Z };
            double[] min = { box.Min.X, box.Min.Y, box.Min.Z };
            double[] max = { box.Max.X, box.Max.Y, box.Max.Z };
            for (int i = 0; i < 3; i++)
            {
                // A segment parallel to this axis crosses no face here, so it can meet the box
                // only if its coordinate lies between the faces, strictly between them when
                // touching does not count.
                if (Math.Abs(d[i]) < Tolerance)
                {
                    if (p[i] < min[i] - Tolerance || p[i] > max[i] + Tolerance)
                        return false;
                    if (!includeTouching && (p[i] <= min[i] + Tolerance || p[i] >= max[i] - Tolerance))
                        return false;
                    continue;
                }
                // These are the parameters where the segment meets this axis's two faces. For
                // example, x from -1 to 3 against a box from 0 to 1 gives t1 = 0.25 and t2 = 0.5,
                // which narrows the range to [0.25, 0.5].
                double t1 = (min[i] - p[i]) / d[i];
                double t2 = (max[i] - p[i]) / d[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                leave = Math.Min(leave, Math.Max(t1, t2));
            }
            // If enter equals leave, the segment touches the box at a single point.
            return includeTouching ? enter <= leave + Tolerance : enter < leave - Tolerance;
        }
    }
}
