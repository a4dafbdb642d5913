using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers;
using Prism.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Events
{
    /// <summary>
    /// Published when another rule is selected in the configuration tree.
    /// </summary>
    public class MeasureRuleChangeEvent : PubSubEvent<MeasureRuleWrapper>
    {
    }
}
