using System.Collections.Generic;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData;

/// <summary>
/// Gives the insertion data of the opening that joins the given openings.
/// </summary>
public interface IJoinedOpeningsInsertionInfoProvider : IValueProvider<List<ElementPair>, JoinOpeningInsertionData>
{
}
