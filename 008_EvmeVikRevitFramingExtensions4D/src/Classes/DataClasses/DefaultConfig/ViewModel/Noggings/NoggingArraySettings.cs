namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>
    /// The placement settings of a nogging row: its array and the side of the layer it sits on.
    /// </summary>
    public class NoggingArraySettings
    {
        public NoggingArray Array1 { get; set; } = new NoggingArray();

        public ExternalInternalType ExternalInternalType { get; set; } = ExternalInternalType.External;

        /// <summary>
        /// The row's members are turned with the slope of the frame (else they stand plumb).
        /// </summary>
        public bool RotateBySlope { get; set; }
    }
}
