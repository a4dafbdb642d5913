namespace EvmeVik.Revit.FramingExtensions4D.Classes.AdditionalElements.Data
{
    /// <summary>
    /// Why an additional element's settings are shown: for a new element or to change one
    /// placed before.
    /// </summary>
    public enum FormShowReason
    {
        Create,
        Modify,
    }
}
