using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.FramingDimensionConfig
{
    /// <summary>
    /// The look of a view's dimensions: the dimension type, and whether the frame and its sheeting
    /// are dimensioned together.
    /// </summary>
    public class DimensionViewGraphicsConfig : BindableBase
    {
        private bool _dimensionFrameAndSheeting;

        public DimensionTypeConfigItem DimensionType { get; set; } = new DimensionTypeConfigItem();

        public bool DimensionFrameAndSheeting { get => _dimensionFrameAndSheeting; set => SetProperty(ref _dimensionFrameAndSheeting, value); }
    }
}
