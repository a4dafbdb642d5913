namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>
    /// How a row's offset is measured on a sloped frame: along the frame, or vertically.
    /// </summary>
    public enum OffsetCalculationType
    {
        InFramePlane,
        Vertical,
    }
}
