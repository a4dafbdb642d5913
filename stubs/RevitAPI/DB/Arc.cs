// Stand-in for the Revit API: a circular arc given by centre, radius, axes and its angles.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Arc : Curve
    {
        private readonly double _startAngle;
        private readonly double _endAngle;

        private Arc(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
        {
            Center = center;
            Radius = radius;
            _startAngle = startAngle;
            _endAngle = endAngle;
            XDirection = xAxis.Normalize();
            YDirection = yAxis.Normalize();
        }

        /// <summary>
        /// Revit rejects a radius not above zero, axes that are not unit length or not
        /// perpendicular, and an end angle not past the start; this stub checks none of these and
        /// normalizes whatever axes it is given.
        /// </summary>
        public static Arc Create(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis) =>
            new Arc(center, radius, startAngle, endAngle, xAxis, yAxis);

        public XYZ Center { get; }
        public double Radius { get; }
        public XYZ XDirection { get; }
        public XYZ YDirection { get; }

        public override double Length => Radius * Math.Abs(_endAngle - _startAngle);

        private XYZ PointAt(double angle) =>
            Center + XDirection * (Radius * Math.Cos(angle)) + YDirection * (Radius * Math.Sin(angle));

        public override XYZ GetEndPoint(int index) => PointAt(index == 0 ? _startAngle : _endAngle);

        public override XYZ Evaluate(double parameter, bool normalized) =>
            PointAt(normalized ? _startAngle + (_endAngle - _startAngle) * parameter : parameter);

        /// <summary>Points along the arc, about one every 5 degrees.</summary>
        public IList<XYZ> Tessellate()
        {
            int count = Math.Max(2, (int)Math.Ceiling(Math.Abs(_endAngle - _startAngle) / (Math.PI / 36)));
            var points = new List<XYZ>();
            for (int i = 0; i <= count; i++) points.Add(Evaluate((double)i / count, true));
            return points;
        }

        public override Curve Clone() => new Arc(Center, Radius, _startAngle, _endAngle, XDirection, YDirection) { Reference = Reference };

        public override Curve CreateTransformed(Transform transform) =>
            new Arc(transform.OfPoint(Center), Radius, _startAngle, _endAngle, transform.OfVector(XDirection), transform.OfVector(YDirection));

        public override Curve CreateReversed() =>
            new Arc(Center, Radius, -_endAngle, -_startAngle, XDirection, YDirection.Negate());

        public override IntersectionResult Project(XYZ point)
        {
            XYZ local = point - Center;
            double angle = Math.Atan2(local.DotProduct(YDirection), local.DotProduct(XDirection));
            double low = Math.Min(_startAngle, _endAngle), high = Math.Max(_startAngle, _endAngle);
            while (angle < low) angle += 2 * Math.PI;
            if (angle > high)
            {
                XYZ a = PointAt(low), b = PointAt(high);
                angle = a.DistanceTo(point) <= b.DistanceTo(point) ? low : high;
            }
            XYZ nearest = PointAt(angle);
            return new IntersectionResult(nearest, angle, nearest.DistanceTo(point));
        }

        public XYZ Normal => XDirection.CrossProduct(YDirection);
    }
}
