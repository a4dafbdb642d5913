/*
 * Yields DimensionsInfo from an ElementPair through IValueProvider, or straight from a
 * CuttingElement through the added Provide overload.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Dimensions;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers;

public interface IDimensionsInfoProvider : IValueProvider<ElementPair, DimensionsInfo>
{
    DimensionsInfo Provide(CuttingElement ce);
}
