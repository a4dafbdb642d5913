// Stand-in for the Revit API: a ceiling.
namespace Autodesk.Revit.DB
{
    public class Ceiling : CeilingAndFloor
    {
    }
}
