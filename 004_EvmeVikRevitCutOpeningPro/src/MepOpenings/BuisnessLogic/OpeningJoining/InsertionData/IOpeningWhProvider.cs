using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.Extentions.InsertElements.InsertElements;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData;

/// <summary>
/// Gives the width and height vectors of the opening of a pair.
/// </summary>
public interface IOpeningWhProvider : IValueProvider<ElementPair, MepCurveWHVectors>
{
}
