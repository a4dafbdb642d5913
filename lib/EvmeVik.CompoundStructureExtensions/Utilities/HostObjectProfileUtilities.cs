using System;
using Autodesk.Revit.DB;

namespace EvmeVik.CompoundStructureExtensions.Utilities
{
    public static class HostObjectProfileUtilities
    {
        /// <summary>
        /// The line along the middle of the wall's core and the core's thickness. A wall is taken
        /// as all core: its location line, and its thickness across its box (exact for walls
        /// along the axes).
        /// </summary>
        public static Curve GetCoreLayerCurve(Wall wall, out double coreWidth)
        {
            var orientation = wall.Orientation;
            var box = wall.get_BoundingBox(null);
            var size = box.Max - box.Min;
            coreWidth = Math.Abs(size.X * orientation.X) + Math.Abs(size.Y * orientation.Y);
            return (wall.Location as LocationCurve).Curve;
        }
    }
}
