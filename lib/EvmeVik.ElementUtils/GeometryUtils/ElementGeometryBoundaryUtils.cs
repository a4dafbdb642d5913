using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils.GeometryUtils
{
    /// <summary>
    /// Finds the extreme points of a set along two directions.
    /// </summary>
    public static class ElementGeometryBoundaryUtils
    {
        /// <summary>
        /// The points furthest back and on along the width direction (left, right) and along the
        /// height direction (bottom, top); null for no points.
        /// </summary>
        public static MostDistantPointsInView GetMostDistantPoints(List<XYZ> points, XYZ widthDirection, XYZ heightDirection)
        {
            var list = points?.Where(p => p != null).ToList();
            if (list == null || list.Count == 0)
                return null;
            return new MostDistantPointsInView
            {
                Left = list.OrderBy(p => p.DotProduct(widthDirection)).First(),
                Right = list.OrderByDescending(p => p.DotProduct(widthDirection)).First(),
                Bottom = list.OrderBy(p => p.DotProduct(heightDirection)).First(),
                Top = list.OrderByDescending(p => p.DotProduct(heightDirection)).First()
            };
        }
    }
}
