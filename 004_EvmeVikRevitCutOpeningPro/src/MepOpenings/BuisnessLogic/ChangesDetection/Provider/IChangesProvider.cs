using System.Collections.Generic;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider;

/// <summary>
/// Finds the changes of one kind between a pair as stored and the model; an empty list means
/// nothing of that kind changed.
/// </summary>
public interface IChangesProvider : IChangesProviderGeneric<ElementPair, List<ElementChangeType>>
{
}
