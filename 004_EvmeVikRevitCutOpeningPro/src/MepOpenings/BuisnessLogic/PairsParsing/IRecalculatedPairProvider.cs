using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.PairsParsing;

/// <summary>
/// Recalculates the data of a pair from the model.
/// </summary>
public interface IRecalculatedPairProvider : IValueProvider<ElementPair, ElementPair>
{
}
