// Stand-in for the Revit API: the categories a project parameter is bound to.
namespace Autodesk.Revit.DB
{
    public abstract class ElementBinding
    {
        protected ElementBinding(CategorySet categories)
        {
            Categories = categories;
        }

        public CategorySet Categories { get; }
    }
}
