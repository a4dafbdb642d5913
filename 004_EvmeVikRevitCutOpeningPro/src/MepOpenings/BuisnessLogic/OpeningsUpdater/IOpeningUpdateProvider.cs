using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningsUpdater;

/// <summary>
/// Applies one kind of change found on a pair to its opening.
/// </summary>
public interface IOpeningUpdateProvider : IValueProvider<ElementPair, IOpeningUpdateResult>
{
}
