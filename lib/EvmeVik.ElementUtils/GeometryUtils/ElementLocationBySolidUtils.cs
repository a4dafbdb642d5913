using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils.GeometryUtils
{
    public static class ElementLocationBySolidUtils
    {
        /// <summary>
        /// The element's location line stretched (or cut) to the extent of its solid along the
        /// line: from the solid's farthest point back to its farthest point on. Without a solid
        /// (box) the location line itself.
        /// </summary>
        public static Curve GetLocationLineBySolid(this Element element)
        {
            var line = (Line)((LocationCurve)element.Location).Curve;
            var box = element.get_BoundingBox(null);
            if (box == null)
                return line;
            XYZ origin = line.GetEndPoint(0), direction = line.Direction;
            var along = new[] { box.Min.X, box.Max.X }
                .SelectMany(x => new[] { box.Min.Y, box.Max.Y }.SelectMany(y => new[] { box.Min.Z, box.Max.Z }.Select(z => new XYZ(x, y, z))))
                .Select(p => (p - origin).DotProduct(direction)).ToList();
            return Line.CreateBound(origin + direction * along.Min(), origin + direction * along.Max());
        }
    }
}
