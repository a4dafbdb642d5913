// Stand-in for the Revit API: path reinforcement.
namespace Autodesk.Revit.DB.Structure
{
    public class PathReinforcement : Element
    {
    }
}
