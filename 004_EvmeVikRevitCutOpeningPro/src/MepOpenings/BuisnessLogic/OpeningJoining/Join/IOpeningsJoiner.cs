using System.Collections.Generic;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Join;

/// <summary>
/// Joins a group of openings into one opening pair.
/// </summary>
public interface IOpeningsJoiner : IValueProvider<List<ElementPair>, ElementPair>
{
}
