namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>
    /// The side of the framed layer a nogging sits on.
    /// </summary>
    public enum ExternalInternalType
    {
        External,
        Internal,
    }
}
