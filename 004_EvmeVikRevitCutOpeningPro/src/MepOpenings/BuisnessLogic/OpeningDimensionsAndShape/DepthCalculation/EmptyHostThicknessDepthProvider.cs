/*
 * The last fallback of the depth chain: it returns a depth of 0 for any input.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndShape.DepthCalculation;

public class EmptyHostThicknessDepthProvider : IValueProvider<OpeningCreationData, double>
{    
    public double Provide(OpeningCreationData item)
    {
        return 0;
    }
}
