using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers
{
    /// <summary>
    /// Which bars a reinforcement rule measures.
    /// </summary>
    public class RebarMeasureFiltersWrapper : ModelWrapper<RebarMeasureFilters>
    {
        public RebarMeasureFiltersWrapper(RebarMeasureFilters model) : base(model)
        {
        }
    }
}
