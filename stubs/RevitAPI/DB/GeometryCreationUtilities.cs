// Stand-in for the Revit API: builds solids from profiles. Here a profile is swept straight into a
// prism of planar faces; arcs in it are followed by their tessellation, so no curved face results.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static class GeometryCreationUtilities
    {
        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist)
        {
            XYZ sweep = extrusionDir.Normalize() * extrusionDist;
            var faces = new List<PlanarFace>();
            foreach (CurveLoop loop in profileLoops)
            {
                var points = new List<XYZ>();
                foreach (Curve curve in loop)
                {
                    IList<XYZ> along = curve is Arc arc ? arc.Tessellate() : new List<XYZ> { curve.GetEndPoint(0), curve.GetEndPoint(1) };
                    foreach (XYZ p in along)
                        if (points.Count == 0 || !points[points.Count - 1].IsAlmostEqualTo(p)) points.Add(p);
                }
                if (points.Count > 1 && points[0].IsAlmostEqualTo(points[points.Count - 1])) points.RemoveAt(points.Count - 1);
                for (int i = 0; i < points.Count; i++)
                {
                    XYZ a = points[i], b = points[(i + 1) % points.Count];
                    faces.Add(new PlanarFace(a, b - a, sweep, a.DistanceTo(b), extrusionDist));
                }
                // A four-cornered profile (a parallelogram) also gets its two caps.
                if (points.Count == 4)
                {
                    XYZ x = points[1] - points[0], y = points[3] - points[0];
                    faces.Add(new PlanarFace(points[0], y, x, y.GetLength(), x.GetLength()));
                    faces.Add(new PlanarFace(points[0] + sweep, x, y, x.GetLength(), y.GetLength()));
                }
            }
            return new Solid(faces);
        }
    }
}
