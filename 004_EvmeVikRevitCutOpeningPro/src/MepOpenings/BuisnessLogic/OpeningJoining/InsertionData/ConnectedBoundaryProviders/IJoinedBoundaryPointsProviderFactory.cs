using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.Revit.CutOpeningPro.DTOs;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.ConnectedBoundaryProviders;

/// <summary>
/// Gives the boundary points of a joined opening.
/// </summary>
public interface IJoinedBoundaryPointsProviderFactory : IValueProvider<JoinOpeningInsertionData, BoundaryPoints>
{
}
