// Stand-in for the Revit API: an axis-aligned box given by its minimum and maximum points.
using System;

namespace Autodesk.Revit.DB
{
    public class Outline
    {
        /// <summary>
        /// The coordinates are sorted per axis, so the minimum never exceeds the maximum; Revit's
        /// Outline keeps the points as given, so reversed points leave it empty.
        /// </summary>
        public Outline(XYZ minimumPoint, XYZ maximumPoint)
        {
            MinimumPoint = new XYZ(Math.Min(minimumPoint.X, maximumPoint.X), Math.Min(minimumPoint.Y, maximumPoint.Y), Math.Min(minimumPoint.Z, maximumPoint.Z));
            MaximumPoint = new XYZ(Math.Max(minimumPoint.X, maximumPoint.X), Math.Max(minimumPoint.Y, maximumPoint.Y), Math.Max(minimumPoint.Z, maximumPoint.Z));
        }

        public XYZ MinimumPoint { get; set; }
        public XYZ MaximumPoint { get; set; }

        public bool IsEmpty => MinimumPoint.X > MaximumPoint.X || MinimumPoint.Y > MaximumPoint.Y || MinimumPoint.Z > MaximumPoint.Z;

        public void AddPoint(XYZ point)
        {
            MinimumPoint = new XYZ(Math.Min(MinimumPoint.X, point.X), Math.Min(MinimumPoint.Y, point.Y), Math.Min(MinimumPoint.Z, point.Z));
            MaximumPoint = new XYZ(Math.Max(MaximumPoint.X, point.X), Math.Max(MaximumPoint.Y, point.Y), Math.Max(MaximumPoint.Z, point.Z));
        }

        /// <summary>True when the boxes overlap or lie within tolerance of each other.</summary>
        public bool Intersects(Outline outline, double tolerance) =>
            MinimumPoint.X <= outline.MaximumPoint.X + tolerance && outline.MinimumPoint.X <= MaximumPoint.X + tolerance &&
            MinimumPoint.Y <= outline.MaximumPoint.Y + tolerance && outline.MinimumPoint.Y <= MaximumPoint.Y + tolerance &&
            MinimumPoint.Z <= outline.MaximumPoint.Z + tolerance && outline.MinimumPoint.Z <= MaximumPoint.Z + tolerance;

        public bool ContainsOtherOutline(Outline outline, double tolerance) =>
            outline.MinimumPoint.X >= MinimumPoint.X - tolerance && outline.MaximumPoint.X <= MaximumPoint.X + tolerance &&
            outline.MinimumPoint.Y >= MinimumPoint.Y - tolerance && outline.MaximumPoint.Y <= MaximumPoint.Y + tolerance &&
            outline.MinimumPoint.Z >= MinimumPoint.Z - tolerance && outline.MaximumPoint.Z <= MaximumPoint.Z + tolerance;
    }
}
