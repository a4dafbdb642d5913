/*
 * Returns the "HostThickness" stored in the host datum as the opening depth, or 0 when any link of
 * the path is null.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndShape.DepthCalculation;

public class HostThicknessDepthProvider : IValueProvider<OpeningCreationData, double>
{
    public double Provide(OpeningCreationData item)
    {
        return (double)(item?.InsertionData?.HostDatum?.AdditionalData?["HostThickness"] ?? 0d);
    }    
}
