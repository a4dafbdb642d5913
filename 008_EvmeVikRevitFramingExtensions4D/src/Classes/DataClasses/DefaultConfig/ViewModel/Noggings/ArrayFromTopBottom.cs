namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>
    /// Where a nogging array's offsets are measured from: the lower or the upper member of the
    /// pair, or whichever of the two reaches higher, counted from the bottom or from the top.
    /// </summary>
    public enum ArrayFromTopBottom
    {
        FromBottom,
        FromTop,
        FromHigherElementInPairFromBottom,
        FromHigherElementInPairFromTop,
    }
}
