using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers;

/// <summary>
/// Gives the location curve of the cutting element of a pair.
/// </summary>
public interface ILocationCurveProvider : IValueProvider<ElementPairAndCuttingElement, Curve>
{
}
