// Stand-in for the Revit API: the location of a point-based element.
namespace Autodesk.Revit.DB
{
    public class LocationPoint : Location
    {
        internal LocationPoint(XYZ point)
        {
            Point = point;
        }

        public XYZ Point { get; set; }
    }
}
