// Stand-in for the Revit API: a material.
namespace Autodesk.Revit.DB
{
    public class Material : Element
    {
    }
}
