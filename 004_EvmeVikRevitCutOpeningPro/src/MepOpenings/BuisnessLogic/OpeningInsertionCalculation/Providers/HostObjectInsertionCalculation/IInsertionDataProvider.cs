using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers.HostObjectInsertionCalculation;

/// <summary>
/// Calculates where and how an opening is inserted into the host of a pair.
/// </summary>
public interface IInsertionDataProvider : IValueProvider<ElementPair, IOpeningInsertionData>
{
}
