using EvmeVik.Revit.Extentions.Common.Enums;

namespace EvmeVik.Revit.FramingExtensions4D.Frame.Layers
{
    public static class FrameLayerTypeExtensions
    {
        /// <summary>
        /// The caption of the layer type (its localized LocalizationKey text).
        /// </summary>
        public static string GetDescription(this FrameLayerType layerType)
        {
            return layerType.GetLocalizationKeyDescription();
        }
    }
}
