using System.Collections.Generic;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure
{
    /// <summary>
    /// The measurements of a set of faces across the view (horizontal) and upward (vertical).
    /// </summary>
    public class FacesMeasurement
    {
        public FacesMeasurement(IList<Measurement> horizontalMeasurements, IList<Measurement> verticalMeasurements)
        {
            HorizontalMeasurements = horizontalMeasurements;
            VerticalMeasurements = verticalMeasurements;
        }

        public IList<Measurement> HorizontalMeasurements { get; }

        public IList<Measurement> VerticalMeasurements { get; }
    }
}
