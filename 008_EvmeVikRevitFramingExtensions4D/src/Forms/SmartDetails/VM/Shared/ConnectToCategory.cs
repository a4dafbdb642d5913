namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Shared
{
    /// <summary>
    /// The category of the elements a connection rule searches for its connections.
    /// </summary>
    public enum ConnectToCategory
    {
        StructuralFraming
    }
}
