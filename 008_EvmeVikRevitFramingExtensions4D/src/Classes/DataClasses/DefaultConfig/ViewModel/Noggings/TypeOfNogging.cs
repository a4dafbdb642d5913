namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>
    /// What a nogging block belongs to: a block added to a frame as a horizontal additional
    /// element.
    /// </summary>
    public enum TypeOfNogging
    {
        HorizontalAdditionalNoggingBlock,
    }
}
