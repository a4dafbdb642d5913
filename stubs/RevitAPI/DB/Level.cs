// Stand-in for the Revit API: a level at an elevation.
namespace Autodesk.Revit.DB
{
    public class Level : Element
    {
        public double Elevation { get; internal set; }
    }
}
