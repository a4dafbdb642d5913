using System.Collections.Generic;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData;

/// <summary>
/// Gives the first insertion data of the openings to join.
/// </summary>
public interface IInitialJoinInfoProvider : IValueProvider<List<ElementPair>, JoinOpeningInsertionData>
{
}
