using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.Extentions.InsertElements.InsertElements;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.OpeningBoundary.WHforJoinProvider;

/// <summary>
/// Gives the width and height vectors of a joined opening.
/// </summary>
public interface IConnectedBoudaryWHVectorsProvider : IValueProvider<JoinOpeningInsertionData, MepCurveWHVectors>
{
}
