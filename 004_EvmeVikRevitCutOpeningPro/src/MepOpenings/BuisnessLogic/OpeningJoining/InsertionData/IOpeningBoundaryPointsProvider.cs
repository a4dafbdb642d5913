using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData;

/// <summary>
/// Gives the boundary points of the opening of a pair.
/// </summary>
public interface IOpeningBoundaryPointsProvider : IValueProvider<ElementPair, OpeningBoundaryPoints>
{
}
