// Stand-in for the Revit API: a dimension style.
namespace Autodesk.Revit.DB
{
    public class DimensionType : ElementType
    {
    }
}
