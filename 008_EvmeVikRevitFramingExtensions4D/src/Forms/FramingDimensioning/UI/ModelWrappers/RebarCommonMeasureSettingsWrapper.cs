using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers
{
    /// <summary>
    /// How a reinforcement rule shows the bars in the view.
    /// </summary>
    public class RebarCommonMeasureSettingsWrapper : ModelWrapper<RebarCommonMeasureSettings>
    {
        public RebarCommonMeasureSettingsWrapper(RebarCommonMeasureSettings model) : base(model)
        {
        }
    }
}
