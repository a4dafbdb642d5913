using Prism.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers
{
    /// <summary>
    /// Published by a details wrapper when one of its measurements is switched on or off.
    /// </summary>
    public class MeasureSettingChanged : PubSubEvent<bool>
    {
    }
}
