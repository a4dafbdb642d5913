using Prism.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Events
{
    /// <summary>
    /// Published when the per-view details of the shown rule are reordered.
    /// </summary>
    public class MeasureDetailsOrderChangeEvent : PubSubEvent
    {
    }
}
