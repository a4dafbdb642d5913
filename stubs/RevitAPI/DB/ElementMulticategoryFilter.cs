// Stand-in for the Revit API: passes elements of any of the given categories.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementMulticategoryFilter : ElementFilter
    {
        private readonly HashSet<int> _categories;

        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories)
        {
            _categories = new HashSet<int>(categories.Select(c => (int)c));
        }

        public override bool PassesElement(Element element) =>
            element.Category != null && _categories.Contains(element.Category.Id.IntegerValue);
    }
}
