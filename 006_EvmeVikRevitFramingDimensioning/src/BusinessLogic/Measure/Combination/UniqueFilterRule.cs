using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Combination
{
    /// <summary>
    /// Keeps each reference once in a measurement, and each measurement once (a measurement on
    /// the same line with the same references as one kept is dropped).
    /// </summary>
    public class UniqueFilterRule : IMeasurementJoinStrategy
    {
        public IEnumerable<Measurement> JoinMeasurements(IEnumerable<Measurement> measurements, ElementMeasureBase wholeSystem)
        {
            var kept = new List<Measurement>();
            foreach (Measurement measurement in measurements)
            {
                List<Reference> references = measurement.References.Cast<Reference>().Distinct().ToList();
                measurement.References = new ReferenceArray();
                references.ForEach(measurement.References.Append);
                if (!kept.Any(k => Same(k, measurement)))
                    kept.Add(measurement);
            }
            return kept;
        }

        private static bool Same(Measurement kept, Measurement measurement) =>
            kept.MeasureLine.GetEndPoint(0).IsAlmostEqualTo(measurement.MeasureLine.GetEndPoint(0)) &&
            kept.MeasureLine.GetEndPoint(1).IsAlmostEqualTo(measurement.MeasureLine.GetEndPoint(1)) &&
            kept.References.Cast<Reference>().SequenceEqual(measurement.References.Cast<Reference>());
    }
}
