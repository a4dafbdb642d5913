using Autodesk.Revit.DB;

namespace EvmeVik.MepUtils.StorageClasses
{
    /// <summary>
    /// An MEP curve with the location line it had when it was read.
    /// </summary>
    public class MepCurveAndLocation
    {
        public MepCurveAndLocation(MEPCurve mepCurve, Line location)
        {
            MepCurve = mepCurve;
            Location = location;
        }

        public MEPCurve MepCurve { get; }
        public Line Location { get; }
    }
}
