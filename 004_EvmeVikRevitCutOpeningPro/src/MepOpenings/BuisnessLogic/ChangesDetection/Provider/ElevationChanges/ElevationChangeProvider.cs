/*
 * Detects whether an opening's stored elevation parameter no longer matches the elevation
 * recalculated for its pair. It returns an empty list or one ElementChangeType.ChangeElevation.
 * The reference level comes from an ElementPairLevelProvider created once in the constructor, so
 * its per-document level cache lasts as long as this provider. Exceptions are swallowed and give
 * an empty list.
 */
using System.Collections.Generic;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands;
using EvmeVik.Utilities;
using EvmeVik.Utilities.Extensions;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.ElevationChanges
{
    /// <summary>
    ///     Поставщик результатов поиска уровней экземпляра семейства (проема)
    /// </summary>
    public class ElevationChangeProvider : IChangesProvider, IChangesProviderGeneric<ElementPair, List<ElementChangeType>>
    {
        /// <summary>
        ///     Document hub
        /// </summary>
        private CoBimCoreManager _docH;

        /// <summary>
        /// Owns the level cache shared by every Provide call on this instance.
        /// </summary>
        private ElementPairLevelProvider _elementPairLevelProvider;

        /// <summary>
        ///     Конструктор
        /// </summary>
        /// <param name="docH"></param>
        public ElevationChangeProvider(CoBimCoreManager docH)
        {
            _docH = docH;
            _elementPairLevelProvider = new ElementPairLevelProvider(_docH);
        }

        /// <summary>
        ///     Получить результат проверки
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public List<ElementChangeType> Provide(ElementPair item)
        {
            var changesList = new List<ElementChangeType>();

            try
            {
                var changeTypeResult = ElementChangeType.None;

                // A null opening leaves the result at None, so the list stays empty.
                if (item.oElement != null)
                {
                    var elevationPar = item.oElement.GetMultiLanguageParameter(GlobalParametersOpenings.ParameterName_OpeningElevation);
                    // Without the elevation parameter no comparison is made and no change is
                    // reported.
                    if (elevationPar != null)
                    {
                        var openingElevation = elevationPar.GetParameterValueAsDoubleNotNullable();

                        //если отметка нулевая и открроет еще не вставлен в модель - рассчитываем
                        if (openingElevation.IsDoubleEqual(0) && item.PairStateTypeInSession == ElementChangeType.TemporaryUnjoined)
                        {
                            openingElevation = item.CalculateElevation(_docH.DocH.UiApp, true);
                        }

                        // The level lookup catches its own errors and may return null, which is
                        // still passed on to the calculation below.
                        var level = _elementPairLevelProvider.Provide(item);

                        // The expected elevation is computed for this single opening with the
                        // pair's ElevationCalculationCode and the level found above.
                        var elevation = CalculateElevations.CalculateElevationss(item.ElevationCalculationCode,
                            new List<Element> { item.oElement }, "", _docH.DocH.UiApp, false, level, false, true);

                        // Any difference that IsDoublesEqual does not treat as equal marks the
                        // elevation as changed.
                        if (!openingElevation.IsDoublesEqual(elevation))
                        {
                            changeTypeResult = ElementChangeType.ChangeElevation;
                        }
                    }
                }

                if (changeTypeResult != ElementChangeType.None)
                {
                    changesList.Add(changeTypeResult);
                }
            }
            catch (System.Exception)
            {
            }

            return changesList;
        }
    }
}
