namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>
    /// The face of the framed layer at which a nogging offset is measured: the layer's centre,
    /// the face on the nogging's side, or the opposite face.
    /// </summary>
    public enum OffsetMeasurementLevel
    {
        Center,
        NoggingSide,
        OppositeSide,
    }
}
