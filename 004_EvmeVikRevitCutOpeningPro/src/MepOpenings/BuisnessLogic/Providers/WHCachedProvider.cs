/*
 * Caches width/height vectors for each cutting element, keyed by UniqueGuidByLinkInstance, in
 * front of a WHProvider. Only non-null entries count as hits, so an element whose vectors came
 * back null is computed again on every call and its entry is overwritten.
 */
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers
{
    using Autodesk.Revit.DB;
    using Common.ValueProviders.Interfaces;
    using Contracts;
    using Extentions.InsertElements.InsertElements;
    using CutOpeningPro.Models.Pair;
    using System.Collections.Generic;

    /// <summary>
    /// Базисные векторы ширины и высоты для элемента из пары элементов <inheritdoc/>
    /// </summary>
    public class WHCachedProvider : IWHProvider
    {
        private IValueProvider<ElementPair, MepCurveWHVectors> _provider;
        /// <summary>
        /// Менеджер документов
        /// </summary>
        private CoBimCoreManager _docH;
        /// <summary>
        /// Keyed by the cutting element alone, so pairs that share a cutting element also share one
        /// entry.
        /// </summary>
        private Dictionary<string, MepCurveWHVectors> _cached = new Dictionary<string, MepCurveWHVectors>();
        /// <summary>
        /// Конструктор класса <see cref="WHCachedProvider"/>
        /// </summary>
        /// <param name="docH">Менеджер связанных документов ревит</param>
        public WHCachedProvider(CoBimCoreManager docH)
        {
            _docH = docH;
            _provider = new WHProvider(_docH);
        }
        /// <inheritdoc/>
        public MepCurveWHVectors Provide(ElementPair item)            
        {
            if(_cached.ContainsKey(item.CuttingElement.UniqueGuidByLinkInstance) && _cached[item.CuttingElement.UniqueGuidByLinkInstance] is not null)
                return _cached[item.CuttingElement.UniqueGuidByLinkInstance];
            // The null-conditional only guards a missing provider; the constructor sets it.
            MepCurveWHVectors whVectors = _provider?.Provide(item);
            _cached[item.CuttingElement.UniqueGuidByLinkInstance]= whVectors;
            return whVectors;
        }
    }
}
