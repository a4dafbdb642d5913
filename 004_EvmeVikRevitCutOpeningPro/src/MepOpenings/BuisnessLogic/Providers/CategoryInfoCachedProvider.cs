/*
 * Wraps CategoryInfoProvider with a dictionary keyed by the cutting element's
 * UniqueGuidByLinkInstance, so each element's CategoryInfo is built once and reused.
 */
using System.Collections.Generic;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.Categories;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers
{
    public class CategoryInfoCachedProvider : IValueProvider<ElementPair, CategoryInfo>
    {
        private IValueProvider<ElementPair, CategoryInfo> _provider;

        private Dictionary<string, CategoryInfo> _cached =
            new Dictionary<string, CategoryInfo>();

        public CategoryInfoCachedProvider()
        {
            _provider = new CategoryInfoProvider();
        }

        public CategoryInfo Provide(ElementPair item)
        {

            // A stored null counts as a miss, so an element whose lookup gave null is asked again
            // on the next call.
            if (_cached.ContainsKey(item.CuttingElement.UniqueGuidByLinkInstance) && _cached[item.CuttingElement.UniqueGuidByLinkInstance] != null)
            {
                return _cached[item.CuttingElement.UniqueGuidByLinkInstance];
            }

            var category = _provider?.Provide(item);


            _cached[item.CuttingElement.UniqueGuidByLinkInstance] = category;

            return category;
        }
    }
}
