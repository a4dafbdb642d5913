/*
 * Returns the "HostThickness" from the insertion data's own AdditionalData, not from the host
 * datum. It returns 0 when that entry is absent.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndShape.DepthCalculation;

public class StructuralHostThicknessDepthProvider : IValueProvider<OpeningCreationData, double>
{
    public double Provide(OpeningCreationData item)
    {
        if(item?.InsertionData?.AdditionalData?.ContainsKey("HostThickness") == true)
        {
            return (double)item.InsertionData.AdditionalData["HostThickness"];
        }
        return 0;
    }
}
