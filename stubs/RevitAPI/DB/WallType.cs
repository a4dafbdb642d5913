// Stand-in for the Revit API: a wall type, its kind and width.
namespace Autodesk.Revit.DB
{
    public class WallType : HostObjAttributes
    {
        public WallKind Kind { get; internal set; } = WallKind.Basic;
    }
}
