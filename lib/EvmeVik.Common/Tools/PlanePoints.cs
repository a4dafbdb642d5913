/*
 * Keeps one plane with the points gathered on it and gives their mean point.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Common.Tools
{
    /// <summary>
    /// The points PlaneData gathered on one plane.
    /// </summary>
    public class PlanePoints
    {
        public PlanePoints(Plane plane)
        {
            Plane = plane;
        }

        public Plane Plane { get; }

        public List<XYZ> Points { get; } = new List<XYZ>();

        public XYZ GetMidlePoint()
        {
            // Each coordinate is averaged on its own; with no points Average throws
            // InvalidOperationException.
            return new XYZ(Points.Average(p => p.X), Points.Average(p => p.Y), Points.Average(p => p.Z));
        }
    }
}
