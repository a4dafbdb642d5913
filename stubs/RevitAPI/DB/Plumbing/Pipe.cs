// Stand-in for the Revit API: a pipe.
namespace Autodesk.Revit.DB.Plumbing
{
    public class Pipe : MEPCurve
    {
    }
}
