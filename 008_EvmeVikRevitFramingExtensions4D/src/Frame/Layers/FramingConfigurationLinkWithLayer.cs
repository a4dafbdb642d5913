/*
 * Whether a framing configuration's link with a layer is Fixed, which is 0 and the default, or
 * Variable.
 */
using EvmeVik.Revit.WPFStyles.Attributes;

namespace EvmeVik.Revit.FramingExtensions4D.Frame.Layers
{
    public enum FramingConfigurationLinkWithLayer
    {
        [LocalizationKey("globalCaptionFixed", "Fixed")]
        Fixed,

        [LocalizationKey("globalCaptionVariable", "Variable")]
        Variable,
    }
}
