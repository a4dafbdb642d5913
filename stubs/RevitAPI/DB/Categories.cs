// Stand-in for the Revit API: the document's categories, one per built-in category.
namespace Autodesk.Revit.DB
{
    public class Categories
    {
        public Category get_Item(BuiltInCategory category) => Category.Of(category);
    }
}
