/*
 * Implements the pair-to-geometry provider contract by always returning null, so any caller gets
 * no dimensions or shape for any pair.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndForms
{
    public class DimAndShapeNullProvider : IValueProvider<OpeningCreationData, DimensionsAndShape>
    {
        public DimensionsAndShape Provide(OpeningCreationData item)
        {
            return null;
        }
    }
}
