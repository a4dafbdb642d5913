/*
 * Maps an ElementPair to an ElementPair through IValueProvider and adds DefineCuttingElementType,
 * which turns a CuttingElement into a CuttingElementType value.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.PairsParsing;

public interface IPairInfoFillerProvider : IValueProvider<ElementPair, ElementPair>
{
    CuttingElementType DefineCuttingElementType(CuttingElement ce);
}
