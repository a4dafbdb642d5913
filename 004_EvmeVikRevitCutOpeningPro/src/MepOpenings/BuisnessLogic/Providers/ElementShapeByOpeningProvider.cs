/*
 * Returns Round when the pair's element has a parameter named
 * GlobalParametersOpenings.D_ParameterName, otherwise Rectangle. Only the parameter's presence is
 * checked, not its value.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.CutOpeningPro.Config;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;


namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers
{
    public class ElementShapeByOpeningProvider : IShapeByCuttingElementProvider
    {
        public OpeningShape Provide(ElementPair item)
        {
            if (item.oElement.GetParameter(GlobalParametersOpenings.D_ParameterName) != null)
            {
                return OpeningShape.Round;
            }
            else
            {
                return OpeningShape.Rectangle;
            }
        }
    }
}
