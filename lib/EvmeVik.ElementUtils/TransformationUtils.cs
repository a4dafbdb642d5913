using System;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Moves elements.
    /// </summary>
    public static class TransformationUtils
    {
        /// <summary>
        /// Moves the element by the vector (isRelative) or to the point; true when it moved. A
        /// point-placed element moves its location point, anything else by translation. The
        /// openings are moved by a zero vector to have Revit recompute them (no geometry changes).
        /// </summary>
        public static bool MoveElement(this Element element, XYZ target, bool isRelative)
        {
            if (element?.Document == null || target == null)
                return false;
            XYZ current = (element.Location as LocationPoint)?.Point;
            XYZ translation = isRelative ? target : (current == null ? null : target - current);
            if (translation == null || translation.GetLength() < 1e-9)
                return false;
            ElementTransformUtils.MoveElement(element.Document, element.Id, translation);
            return true;
        }
    

        /// <summary>
        /// Turns the element about the center so that the frame (fromX, fromY, fromZ) comes onto
        /// (toX, toY, toZ); both frames right-handed and of unit vectors.
        /// </summary>
        public static void RotateToXYZPlane(this Element element, XYZ fromX, XYZ fromY, XYZ fromZ, XYZ toX, XYZ toY, XYZ toZ, XYZ center)
        {
            // The turn taking each from-axis onto its to-axis: R = sum of to_i * from_i^T.
            double[,] r = new double[3, 3];
            XYZ[] from = { fromX, fromY, fromZ }, to = { toX, toY, toZ };
            for (int k = 0; k < 3; k++)
            {
                double[] t = { to[k].X, to[k].Y, to[k].Z }, f = { from[k].X, from[k].Y, from[k].Z };
                for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    r[i, j] += t[i] * f[j];
            }
            double cos = Math.Max(-1, Math.Min(1, (r[0, 0] + r[1, 1] + r[2, 2] - 1) / 2));
            double angle = Math.Acos(cos);
            if (angle < 1e-9)
                return;
            XYZ axis = new XYZ(r[2, 1] - r[1, 2], r[0, 2] - r[2, 0], r[1, 0] - r[0, 1]);
            if (axis.GetLength() < 1e-9)
            {
                // A half turn: the axis is the column of R + I that is not zero.
                int c = Enumerable.Range(0, 3).OrderByDescending(i => r[i, i]).First();
                axis = new XYZ(r[0, c] + (c == 0 ? 1 : 0), r[1, c] + (c == 1 ? 1 : 0), r[2, c] + (c == 2 ? 1 : 0));
            }
            ElementTransformUtils.RotateElement(element.Document, element.Id, Line.CreateBound(center, center + axis.Normalize()), angle);
        }
}
}
