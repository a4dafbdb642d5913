/*
 * Builds InsertElementData from an ElementPairAndCuttingElement and declares FillIfcElementData,
 * which takes the same argument and returns a bool.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.Extentions.Common.StorageClasses;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers;

public interface IIfcInsertElementDataProvider :
	IValueProvider<ElementPairAndCuttingElement, InsertElementData>
{
	bool FillIfcElementData(ElementPairAndCuttingElement args);
}
