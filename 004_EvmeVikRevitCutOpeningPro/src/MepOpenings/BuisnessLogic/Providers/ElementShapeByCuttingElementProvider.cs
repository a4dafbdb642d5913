/*
 * Chooses a round or rectangular opening. IFC elements are judged by IFCElementData.Shape, and any
 * value other than Rectangular maps to Round. All other elements are judged by
 * GlobalParametersOpenings.GetMepCurveOpeningShape.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Config;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.Extentions.Common.StorageClasses;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers
{
    public class ElementShapeByCuttingElementProvider : IShapeByCuttingElementProvider
    {
        public OpeningShape Provide(ElementPair item)
        {
            if (item.CuttingElement.IsIFCElement)
            {

                if (item.CuttingElement.IFCElementData.Shape == Shape.Rectangular)
                {
                    return OpeningShape.Rectangle;
                }
                else
                {
                    return OpeningShape.Round;
                }
            }
            else
            {
                GlobalParametersOpenings.IsFittingCuttingElement(item.CuttingElement.oElement);
                return GlobalParametersOpenings.GetMepCurveOpeningShape(item.CuttingElement.oElement);
            }
        }
    }
}
