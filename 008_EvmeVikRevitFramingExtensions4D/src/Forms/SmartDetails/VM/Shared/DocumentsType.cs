namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Shared
{
    /// <summary>
    /// The documents in which a connection rule searches connected elements.
    /// </summary>
    public enum DocumentsType
    {
        CurrentDocument
    }
}
