// Stand-in for the Revit API: a text note style.
namespace Autodesk.Revit.DB
{
    public class TextNoteType : ElementType
    {
    }
}
