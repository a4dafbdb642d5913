using System;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.Model
{
    /// <summary>
    /// Rounds a layout distance to the rule's layout precision (the nearest multiple of it); a
    /// precision of zero or less leaves the distance as it is.
    /// </summary>
    public class DetailsLayoutPrecisionManager
    {
        private readonly double _precision;

        public DetailsLayoutPrecisionManager(double precision)
        {
            _precision = precision;
        }

        public double Apply(double distance)
        {
            if (_precision <= 0)
                return distance;
            return Math.Round(distance / _precision, MidpointRounding.AwayFromZero) * _precision;
        }
    }
}
