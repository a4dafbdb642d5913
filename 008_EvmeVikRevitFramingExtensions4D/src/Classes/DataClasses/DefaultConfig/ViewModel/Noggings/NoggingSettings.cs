namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>
    /// The settings of a nogging row added to a frame.
    /// </summary>
    public class NoggingSettings
    {
        public NoggingArraySettings Settings { get; set; } = new NoggingArraySettings();

        public NoggingBlock Block { get; set; } = new NoggingBlock();
    }
}
