using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers;
using Prism.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Events
{
    /// <summary>
    /// Published when another measure configuration is shown.
    /// </summary>
    public class MeasureConfigurationChangeEvent : PubSubEvent<MeasureConfigurationWrapper>
    {
    }
}
