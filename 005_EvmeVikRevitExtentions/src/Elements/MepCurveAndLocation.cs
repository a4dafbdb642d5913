using Autodesk.Revit.DB;

namespace EvmeVik.Revit.Extentions.Elements
{
    /// <summary>
    /// A duct or pipe with its axis line.
    /// </summary>
    public class MepCurveAndLocation
    {
        public MepCurveAndLocation(MEPCurve mepCurve, Line location)
        {
            MepCurve = mepCurve;
            Location = location;
        }

        public MEPCurve MepCurve { get; private set; }

        public Line Location { get; private set; }

        /// <summary>
        /// The axis of the curve as it is now in the model, else as it was given.
        /// </summary>
        public Line GetCurrentLine()
        {
            if (MepCurve != null && MepCurve.Location is LocationCurve locationCurve && locationCurve.Curve is Line line)
                return line;
            return Location;
        }
    }
}
