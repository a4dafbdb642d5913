// Stand-in for the Revit API: area reinforcement.
namespace Autodesk.Revit.DB.Structure
{
    public class AreaReinforcement : Element
    {
    }
}
