// Stand-in for the Revit API: a wall by face.
namespace Autodesk.Revit.DB
{
    public class FaceWall : HostObject
    {
    }
}
