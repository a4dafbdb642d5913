namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    /// <summary>
    /// The settings of one wall join of a frame (a frame end or a T join).
    /// </summary>
    public class RotatableConnectionBase
    {
        public PlatesSplitInfo PlatesSplitInfo { get; set; } = new PlatesSplitInfo();
    }
}
