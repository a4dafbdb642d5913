using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers;

/// <summary>
/// Recalculates the insertion data of a joined opening from its sub pairs.
/// </summary>
public interface IJoinedOpeningUpdatedInsertionDataProvider : IValueProvider<ElementPair, JoinOpeningInsertionData>
{
}
