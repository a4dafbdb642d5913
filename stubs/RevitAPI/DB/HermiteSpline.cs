// Stand-in for the Revit API: a spline through control points (only its points are kept here).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class HermiteSpline : Curve
    {
        private HermiteSpline(IList<XYZ> controlPoints)
        {
            ControlPoints = controlPoints;
        }

        public IList<XYZ> ControlPoints { get; }

        private Line Chord(int i) => Line.CreateBound(ControlPoints[i], ControlPoints[i + 1]);

        /// <summary>
        /// The length sums the straight chords between control points; Revit measures the smooth
        /// spline through them, which is never shorter.
        /// </summary>
        public override double Length => Enumerable.Range(0, ControlPoints.Count - 1).Sum(i => Chord(i).Length);

        public override XYZ GetEndPoint(int index) => index == 0 ? ControlPoints[0] : ControlPoints[ControlPoints.Count - 1];

        /// <summary>Evaluated along the polyline of the control points.</summary>
        public override XYZ Evaluate(double parameter, bool normalized)
        {
            double distance = normalized ? parameter * Length : parameter;
            for (int i = 0; i < ControlPoints.Count - 1; i++)
            {
                if (distance <= Chord(i).Length || i == ControlPoints.Count - 2) return Chord(i).Evaluate(distance, false);
                distance -= Chord(i).Length;
            }
            return ControlPoints[0];
        }

        public override Curve Clone() => new HermiteSpline(ControlPoints.ToList());

        public override Curve CreateTransformed(Transform transform) => new HermiteSpline(ControlPoints.Select(transform.OfPoint).ToList());

        public override Curve CreateReversed() => new HermiteSpline(ControlPoints.Reverse().ToList());

        /// <summary>
        /// This projects onto the nearest chord, with the parameter measured along that chord;
        /// Revit projects onto the spline itself.
        /// </summary>
        public override IntersectionResult Project(XYZ point) =>
            Enumerable.Range(0, ControlPoints.Count - 1).Select(i => Chord(i).Project(point)).OrderBy(r => r.Distance).First();
    }
}
