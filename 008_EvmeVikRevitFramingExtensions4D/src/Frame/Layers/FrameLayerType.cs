/*
 * Kinds of frame layers, each with a key and an English caption; INVALID is 0, the default, and is
 * captioned All Layers.
 */
using EvmeVik.Revit.WPFStyles.Attributes;

namespace EvmeVik.Revit.FramingExtensions4D.Frame.Layers
{
    public enum FrameLayerType
    {
        [LocalizationKey("enumFrameLayerTypeInvalid", "All Layers")]
        INVALID,

        [LocalizationKey("enumFrameLayerTypeFrame", "Frame")]
        Frame,

        /// <summary>
        /// Several names differ from their captions: Sheeting reads Sheathing, Batting reads
        /// Batten, Nailer reads Vertical Nailer and Siding reads Horizontal Siding, so search by
        /// key or caption rather than by name.
        /// </summary>
        [LocalizationKey("enumFrameLayerTypeSheeting", "Sheathing")]
        Sheeting,

        [LocalizationKey("enumFrameLayerTypeNailer", "Vertical Nailer")]
        Nailer,

        [LocalizationKey("enumFrameLayerTypeSiding", "Horizontal Siding")]
        Siding,

        [LocalizationKey("enumFrameLayerTypeWood", "Wood Log")]
        WoodLog,

        [LocalizationKey("enumFrameLayerTypeBatting", "Batten")]
        Batting,

        [LocalizationKey("enumFrameLayerTypeSecondaryFrame", "Secondary Frame")]
        SecondaryFrame,

        [LocalizationKey("enumFrameLayerTypeVerticalSiding", "Vertical Siding")]
        VerticalSiding,

        /// <summary>
        /// Sheeting2 is captioned Sheathing II and sits at 9, while Sheeting is at 2.
        /// </summary>
        [LocalizationKey("enumFrameLayerTypeSheeting2", "Sheathing II")]
        Sheeting2,

        [LocalizationKey("enumFrameLayerTypePaneling", "Paneling")]
        Paneling,

        /// <summary>
        /// The whole model: a view of this layer shows the elements of all layers.
        /// </summary>
        [LocalizationKey("enumFrameLayerTypeModel", "Model")]
        Model
    }
}
