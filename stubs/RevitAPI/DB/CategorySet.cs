// Stand-in for the Revit API: the categories of the selection, handed to command availability checks.
namespace Autodesk.Revit.DB
{
    public class CategorySet
    {
        private readonly System.Collections.Generic.List<Category> _categories = new System.Collections.Generic.List<Category>();

        public bool Insert(Category item)
        {
            if (Contains(item)) return false;
            _categories.Add(item);
            return true;
        }

        public bool Contains(Category item) => _categories.Exists(c => c.Id == item.Id);
    }
}
