// Stand-in for the Revit API: a dimension along a line through its references, one segment per gap.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Measures from where each reference's planar face origin, location point, curve midpoint or
    /// box centre projects onto the line, not from Revit's true referenced geometry.
    /// </summary>
    public class Dimension : Element
    {
        private Dimension() { }

        internal Dimension(Line line, ReferenceArray references)
        {
            Curve = line;
            foreach (Reference reference in references) References.Append(reference);
        }

        public Curve Curve { get; internal set; }
        public ReferenceArray References { get; } = new ReferenceArray();

        public DimensionType DimensionType => Document?.GetElement(TypeId) as DimensionType;

        /// <summary>Where each reference crosses the dimension line (an element's box centre, or its face).</summary>
        private List<double> Positions()
        {
            var line = (Line)Curve;
            // A reference with no such point is counted at the line's origin.
            return References.Cast<Reference>().Select(r => line.Project(ReferencePoint(r) ?? line.Origin).Parameter).ToList();
        }

        private XYZ ReferencePoint(Reference reference)
        {
            Element element = Document?.GetElement(reference.ElementId);
            if (element?.GetGeometryObjectFromReference(reference) is PlanarFace face) return face.Origin;
            if (element?.Location is LocationPoint point) return point.Point;
            if (element?.Location is LocationCurve curve) return curve.Curve.Evaluate(0.5, true);
            BoundingBoxXYZ box = element?.get_BoundingBox(null);
            return box == null ? null : (box.Min + box.Max) / 2;
        }

        public int NumberOfSegments => References.Size > 2 ? References.Size - 1 : 0;

        /// <summary>The length between the first two references.</summary>
        public double? Value => References.Size == 2 ? (double?)System.Math.Abs(Positions()[1] - Positions()[0]) : null;

        public DimensionSegmentArray Segments
        {
            get
            {
                List<double> positions = Positions();
                var segments = new DimensionSegmentArray();
                if (positions.Count > 2)
                    for (int i = 0; i < positions.Count - 1; i++)
                        segments.Append(new DimensionSegment(System.Math.Abs(positions[i + 1] - positions[i])));
                return segments;
            }
        }
    }
}
