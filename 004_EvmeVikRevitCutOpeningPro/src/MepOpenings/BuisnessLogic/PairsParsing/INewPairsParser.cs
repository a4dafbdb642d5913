using System.Collections.Generic;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.PairsParsing;

/// <summary>
/// Fills new pairs from the model and sorts them into valid and not valid ones.
/// </summary>
public interface INewPairsParser : IValueProvider<List<ElementPair>, PairsParsingResult>
{
}
