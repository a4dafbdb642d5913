// Stand-in for the Revit API: a convex solid bounded by planar faces (boxes and prisms here).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Solid : GeometryObject, IDisposable
    {
        private readonly List<PlanarFace> _faces;

        internal Solid(IEnumerable<PlanarFace> faces)
        {
            _faces = faces.ToList();
        }

        /// <summary>A box solid from a bounding box, its faces turned outwards.</summary>
        internal static Solid FromBox(BoundingBoxXYZ box)
        {
            Transform t = box.Transform;
            XYZ min = box.Min, size = box.Max - box.Min;
            XYZ P(double x, double y, double z) => t.OfPoint(new XYZ(x, y, z));
            XYZ ex = t.BasisX, ey = t.BasisY, ez = t.BasisZ;
            double x0 = min.X, y0 = min.Y, z0 = min.Z, x1 = box.Max.X, y1 = box.Max.Y, z1 = box.Max.Z;
            return new Solid(new[]
            {
                new PlanarFace(P(x0, y0, z0), ey, ex, size.Y, size.X), // bottom, normal -Z
                new PlanarFace(P(x0, y0, z1), ex, ey, size.X, size.Y), // top, normal +Z
                new PlanarFace(P(x0, y0, z0), ex, ez, size.X, size.Z), // front, normal -Y
                new PlanarFace(P(x0, y1, z0), ez, ex, size.Z, size.X), // back, normal +Y
                new PlanarFace(P(x0, y0, z0), ez, ey, size.Z, size.Y), // left, normal -X
                new PlanarFace(P(x1, y0, z0), ey, ez, size.Y, size.Z), // right, normal +X
            });
        }

        public FaceArray Faces => new FaceArray(_faces);

        /// <summary>Gives each face a reference to the element's face of the same index.</summary>
        internal Solid WithReferences(Element element)
        {
            for (int i = 0; i < _faces.Count; i++) _faces[i].Reference = new Reference(element.Id, element.UniqueId, i, ElementId.InvalidElementId);
            return this;
        }

        /// <summary>The parts of a line inside the solid (clipped against every face plane).</summary>
        public SolidCurveIntersection IntersectWithCurve(Curve curve, SolidCurveIntersectionOptions options)
        {
            var segments = new List<Curve>();
            if (curve is Line line && _faces.Count > 0)
            {
                XYZ start = line.GetEndPoint(0), direction = line.GetEndPoint(1) - start;
                double low = line.IsBound ? 0 : -1e9, high = line.IsBound ? 1 : 1e9;
                foreach (PlanarFace face in _faces)
                {
                    double denominator = face.FaceNormal.DotProduct(direction);
                    double distance = face.FaceNormal.DotProduct(start - face.Origin);
                    if (Math.Abs(denominator) < 1e-12)
                    {
                        if (distance > 1e-9) { low = 1; high = 0; }
                        continue;
                    }
                    double at = -distance / denominator;
                    if (denominator < 0) low = Math.Max(low, at); else high = Math.Min(high, at);
                }
                if (high - low > 1e-9) segments.Add(Line.CreateBound(start + direction * low, start + direction * high));
            }
            return new SolidCurveIntersection(segments);
        }

        public void Dispose()
        {
        }


        /// <summary>The enclosed volume (the divergence theorem over its faces).</summary>
        public double Volume => Math.Abs(_faces.Sum(f => f.FaceNormal.DotProduct(f.Origin) * f.Area)) / 3;
    }
}
