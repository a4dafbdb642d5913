// Stand-in for the Revit API: the alignment of a text note.
namespace Autodesk.Revit.DB
{
    public enum TextAlignFlags
    {
        TEF_ALIGN_LEFT = 1,
        TEF_ALIGN_RIGHT = 4,
    }
}
