/*
 * Caches the opening shape per cutting element, keyed by UniqueGuidByLinkInstance, and passes
 * misses to ElementShapeByCuttingElementProvider.
 */
using System.Collections.Generic;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.Extentions.Common.StorageClasses;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers
{
    public class ElementShapeByCuttingElementCachedProvider : IShapeByCuttingElementProvider
    {
        private IValueProvider<ElementPair, OpeningShape> _provider;

        private Dictionary<string, OpeningShape> _cached =
            new Dictionary<string, OpeningShape>();

        public ElementShapeByCuttingElementCachedProvider()
        {
            _provider = new ElementShapeByCuttingElementProvider();
        }

        public OpeningShape Provide(ElementPair item)
        {
            // No null check here, because OpeningShape is a value type, so the first shape stored
            // for a key is returned from then on.
            if (_cached.ContainsKey(item.CuttingElement.UniqueGuidByLinkInstance))
            {
                return _cached[item.CuttingElement.UniqueGuidByLinkInstance];
            }
            var shape = (OpeningShape?) _provider?.Provide(item);
            

            // Rectangle is the fallback used only when _provider is null.
            _cached[item.CuttingElement.UniqueGuidByLinkInstance] = shape ?? OpeningShape.Rectangle;
            return shape ?? OpeningShape.Rectangle;
        }
    }
}
