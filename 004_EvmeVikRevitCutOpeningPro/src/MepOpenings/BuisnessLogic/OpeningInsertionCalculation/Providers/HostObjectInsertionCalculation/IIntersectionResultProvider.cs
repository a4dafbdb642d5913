using System;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers.HostObjectInsertionCalculation;

/// <summary>
/// Intersects the cutting element of a pair with the datum of its host.
/// </summary>
public interface IIntersectionResultProvider : IValueProvider<Tuple<ElementPair, HostObjectDatumInfo>, IntersectionsResult>
{
}
