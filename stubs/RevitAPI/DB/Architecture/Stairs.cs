// Stand-in for the Revit API: a stairs element.
namespace Autodesk.Revit.DB.Architecture
{
    public class Stairs : Element
    {
    }
}
