// Stand-in for the Revit API: the categories of the selection, handed to command availability checks.
namespace Autodesk.Revit.DB
{
    public class CategorySet
    {
    }
}
