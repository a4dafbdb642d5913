/*
 * Selects, from a list of size-range settings, the one that fits a cut element's dimensions and
 * insulation thickness. For a rectangular opening the priority decides whether height, width or
 * both must lie between a setting's From and To; any other shape is matched on
 * ActualHeightOrOuterDiameter. Every match also needs the setting's Insulation to be at least the
 * element's insulation thickness. When no range contains the size, a second pass takes the setting
 * with the greatest From among those whose From does not exceed the size.
 */
using EvmeVik.Geometry.Extensions;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;
using EvmeVik.Utilities.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM
{
    /// <summary>
    /// Класс для управления диапазонами размеров
    /// отверстий
    /// </summary>
    public static class AppropriateSettingSearchByBoundaries
    {
        /// <summary>
        /// Метод, который возвращает первый подходящий элемент
        /// из настроек, в соответствии с приоритетом для
        /// размеов элементов
        /// </summary>
        public static T FindAppropriateSettingByBoundings<T>(
            ElementPair cutElement,
            RecDimmensionPriority rectDimPriority,
            IList<T> settings) where T : IRangeItemWithInsulation
        {
            // Stays default(T) when settings is null or empty, when the priority is none of the
            // three handled values, or when neither pass finds a setting.
            var setting = default(T);

            // cutElement itself is dereferenced without a null check, so callers must pass a
            // non-null pair.
            if (settings != null && settings.Count > 0)
            {
                // если отверстие прямоугольное
                if (cutElement.ElementForm == OpeningShape.Rectangle)
                {
                    switch (rectDimPriority)
                    {
                        // Both dimensions must fit the same setting: From at most the smaller of
                        // height and width, To at least the larger. Example: height 150, width 250
                        // and ranges 0–100, 100–200, 200–400 give no match here, since 100–200 is
                        // too short for 250 and 200–400 starts above 150.
                        case RecDimmensionPriority.Both:
                            // FirstOrDefault lets list order decide between overlapping ranges;
                            // the first qualifying setting wins even if a later one is tighter.
                            setting = settings.Where(
                                offset => (offset.From < cutElement.Dimentions.HeightOrOuterDiameter
                                     || DoubleUtilities.IsDoublesEqual(offset.From, cutElement.Dimentions.HeightOrOuterDiameter))
                                   && (offset.From < cutElement.Dimentions.WidthOrInnerDiameter
                                     || DoubleUtilities.IsDoublesEqual(offset.From, cutElement.Dimentions.WidthOrInnerDiameter))
                                   && (offset.To > cutElement.Dimentions.HeightOrOuterDiameter
                                     || DoubleUtilities.IsDoublesEqual(offset.To, cutElement.Dimentions.HeightOrOuterDiameter))
                                   && (offset.To > cutElement.Dimentions.WidthOrInnerDiameter
                                     || DoubleUtilities.IsDoublesEqual(offset.To, cutElement.Dimentions.WidthOrInnerDiameter))
                                   && (offset.Insulation - cutElement.CuttingElement.InsulationThickness > 0
                                     || DoubleUtilities.IsDoublesEqual(offset.Insulation, cutElement.CuttingElement.InsulationThickness))).FirstOrDefault();
                            // Fallback for sizes above or between the configured ranges: To is
                            // ignored. Continuing the example, the settings with From at most 150
                            // are 0–100 and 100–200, and the largest From gives 100–200.
                            if (setting == null)
                            {
                                // OrderBy is stable, so among settings with equal From the last
                                // one in list order is returned; if every From exceeds the size
                                // the result stays default(T).
                                setting = settings.Where(
                                offset => (offset.From < cutElement.Dimentions.HeightOrOuterDiameter
                                     || DoubleUtilities.IsDoublesEqual(offset.From, cutElement.Dimentions.HeightOrOuterDiameter))
                                   && (offset.From < cutElement.Dimentions.WidthOrInnerDiameter
                                     || DoubleUtilities.IsDoublesEqual(offset.From, cutElement.Dimentions.WidthOrInnerDiameter))
                                   && (offset.Insulation - cutElement.CuttingElement.InsulationThickness > 0
                                     || DoubleUtilities.IsDoublesEqual(offset.Insulation, cutElement.CuttingElement.InsulationThickness)))
                                .OrderBy(offset => offset.From).LastOrDefault();
                            }
                            break;
                        // Only height is tested; the width may fall outside the chosen range.
                        case RecDimmensionPriority.Height:
                            setting = settings.Where(
                                offset => (offset.From < cutElement.Dimentions.HeightOrOuterDiameter
                                     || DoubleUtilities.IsDoublesEqual(offset.From, cutElement.Dimentions.HeightOrOuterDiameter))
                                   && (offset.To > cutElement.Dimentions.HeightOrOuterDiameter
                                     || DoubleUtilities.IsDoublesEqual(offset.To, cutElement.Dimentions.HeightOrOuterDiameter))
                                   && (offset.Insulation - cutElement.CuttingElement.InsulationThickness > 0
                                     || DoubleUtilities.IsDoublesEqual(offset.Insulation, cutElement.CuttingElement.InsulationThickness))).FirstOrDefault();
                            // Same fallback as for Both, limited to height: the setting with the
                            // greatest From not above the height.
                            if (setting == null)
                            {
                                setting = settings.Where(
                                offset => (offset.Insulation - cutElement.CuttingElement.InsulationThickness > 0
                                     || DoubleUtilities.IsDoublesEqual(offset.Insulation, cutElement.CuttingElement.InsulationThickness))
                                   && (offset.From < cutElement.Dimentions.HeightOrOuterDiameter
                                     || DoubleUtilities.IsDoublesEqual(offset.From, cutElement.Dimentions.HeightOrOuterDiameter)))
                                .OrderBy(offset => offset.From).LastOrDefault();
                            }
                            break;
                        // Mirror of the height case, using WidthOrInnerDiameter.
                        case RecDimmensionPriority.Width:
                            setting = settings.Where(
                                offset => (offset.From < cutElement.Dimentions.WidthOrInnerDiameter
                                     || DoubleUtilities.IsDoublesEqual(offset.From, cutElement.Dimentions.WidthOrInnerDiameter))
                                   && (offset.To > cutElement.Dimentions.WidthOrInnerDiameter
                                     || DoubleUtilities.IsDoublesEqual(offset.To, cutElement.Dimentions.WidthOrInnerDiameter))
                                   && (offset.Insulation - cutElement.CuttingElement.InsulationThickness > 0
                                     || DoubleUtilities.IsDoublesEqual(offset.Insulation, cutElement.CuttingElement.InsulationThickness))).FirstOrDefault();
                            if (setting == null)
                            {
                                setting = settings.Where(
                                offset => (offset.Insulation - cutElement.CuttingElement.InsulationThickness > 0
                                     || DoubleUtilities.IsDoublesEqual(offset.Insulation, cutElement.CuttingElement.InsulationThickness))
                                   && (offset.From < cutElement.Dimentions.WidthOrInnerDiameter
                                     || DoubleUtilities.IsDoublesEqual(offset.From, cutElement.Dimentions.WidthOrInnerDiameter)))
                                .OrderBy(offset => offset.From).LastOrDefault();
                            }
                            break;
                        // An unlisted priority leaves the result at default(T) without any
                        // fallback.
                        default:
                            break;
                    }
                }

                // если отверстие круглое
                else
                {
                    // Compares ActualHeightOrOuterDiameter, not the HeightOrOuterDiameter used by
                    // the rectangular branch, and uses the IsLesOrEqual and IsMoreOrEqual helpers
                    // for the bounds and the insulation.
                    setting = settings.Where(
                             interference => interference.From.IsLesOrEqual(cutElement.Dimentions.ActualHeightOrOuterDiameter)
                                          && cutElement.Dimentions.ActualHeightOrOuterDiameter.IsLesOrEqual(interference.To)
                                          && interference.Insulation.IsMoreOrEqual(cutElement.CuttingElement.InsulationThickness))
                                          .FirstOrDefault();
                    if (setting == null)
                    {
                        // This fallback mixes both styles, insulation through IsDoublesEqual and
                        // From through IsLesOrEqual; the greatest qualifying From wins as in the
                        // rectangular cases.
                        setting = settings.Where(
                            offset => (offset.Insulation - cutElement.CuttingElement.InsulationThickness > 0
                                     || DoubleUtilities.IsDoublesEqual(offset.Insulation, cutElement.CuttingElement.InsulationThickness))
                                   && offset.From.IsLesOrEqual(cutElement.Dimentions.ActualHeightOrOuterDiameter))
                                 .OrderBy(offset => offset.From).LastOrDefault();
                    }
                }
            }
            // Callers receive default(T) when nothing fits and must handle that case.
            return setting;
        }
    }
}
