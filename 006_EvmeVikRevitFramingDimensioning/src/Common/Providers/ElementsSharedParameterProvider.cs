/*
 * Collects shared parameters from a set of Revit elements, one batch per category. The first
 * allowed element of each category supplies its shared parameters, and later elements of that
 * category are passed over. Results are produced lazily, so the element walk and the category
 * callback run only while the caller enumerates. Each enumeration starts again with an empty
 * seen-set.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.FramingDimensioning.Common.Model.DTOs;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.Common.Providers
{
    public class ElementsSharedParameterProvider : ISharedParameterProvider
    {
        private IEnumerable<Element> _elements;

        public ElementsSharedParameterProvider(IEnumerable<Element> elements)
        {
            _elements = elements;
        }
        
        public IEnumerable<ParameterWithCategories> Provide()
        {
            return Provide(i => true);
        }

        public IEnumerable<ParameterWithCategories> Provide(System.Func<int, bool> categoryAllower)
        {
            HashSet<int> searchedCategories = new HashSet<int>();
            
            foreach (var element in _elements)
            {
                int categoryId = element.Category.Id.IntegerValue;
                // A rejected category is not recorded, so the callback is asked again for each
                // later element of it. Example: for categories 5, 5, 7, the first element supplies
                // the parameters for 5 and the third element those for 7.
                if (!searchedCategories.Contains(categoryId) && categoryAllower(categoryId))
                {
                    searchedCategories.Add(categoryId);
                    foreach (var sharedParameter in GetSharedParameters(element))
                    {
                        // Each entry lists only the single category its element came from.
                        yield return new ParameterWithCategories(new HashSet<int>() { categoryId },
                                                                 sharedParameter,
                                                                 false);
                    }
                }
            }
        }

        private IEnumerable<Parameter> GetSharedParameters(Element element)
        {
            return element.GetOrderedParameters().Where(p => p.IsShared);
        }
    }
}
