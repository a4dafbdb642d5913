using System.Collections.Generic;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Grouping;

/// <summary>
/// Splits openings into the groups that are joined into one opening each.
/// </summary>
public interface IOpeningsGrouper : IValueProvider<List<ElementPair>, List<List<ElementPair>>>
{
}
