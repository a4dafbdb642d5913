// Stand-in for the Revit API: the orientation of a tag.
namespace Autodesk.Revit.DB
{
    public enum TagOrientation
    {
        Horizontal,
        Vertical,
    }
}
