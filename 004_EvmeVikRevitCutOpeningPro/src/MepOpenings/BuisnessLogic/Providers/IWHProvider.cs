using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.Extentions.InsertElements.InsertElements;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers;

/// <summary>
/// Gives the width and height vectors of the cutting element of a pair.
/// </summary>
public interface IWHProvider : IValueProvider<ElementPair, MepCurveWHVectors>
{
}
