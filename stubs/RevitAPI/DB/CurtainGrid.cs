// Stand-in for the Revit API: the grid of a curtain wall (the stand-in builds none).
namespace Autodesk.Revit.DB
{
    public class CurtainGrid
    {
        private CurtainGrid() { }
    }
}
