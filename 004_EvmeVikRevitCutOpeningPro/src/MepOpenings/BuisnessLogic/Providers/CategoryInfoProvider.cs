/*
 * Builds a new CategoryInfo from the pair's cutting element on every call;
 * CategoryInfoCachedProvider adds the caching.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.Categories;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;


namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers
{
    public class CategoryInfoProvider : IValueProvider<ElementPair, CategoryInfo>
    {
        public CategoryInfo Provide(ElementPair item)
        {
            return new CategoryInfo(item.CuttingElement.oElement);
        }
    }
}
