// Stand-in for the Revit API: the location of a curve-based element (walls, ducts, pipes, beams).
namespace Autodesk.Revit.DB
{
    public class LocationCurve : Location
    {
        internal LocationCurve(Curve curve)
        {
            Curve = curve;
        }

        public Curve Curve { get; set; }
    }
}
