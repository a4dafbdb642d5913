using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.OpeningBoundary.PreJoinOutlineSearch;

/// <summary>
/// Gives the outline around the openings to join.
/// </summary>
public interface IPreJoinOutlineProvider : IValueProvider<List<ElementPair>, Outline>
{
}
