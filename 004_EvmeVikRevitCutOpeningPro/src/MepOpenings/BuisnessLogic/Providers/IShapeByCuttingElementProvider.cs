using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers;

/// <summary>
/// Gives the opening shape of a pair.
/// </summary>
public interface IShapeByCuttingElementProvider : IValueProvider<ElementPair, OpeningShape>
{
}
