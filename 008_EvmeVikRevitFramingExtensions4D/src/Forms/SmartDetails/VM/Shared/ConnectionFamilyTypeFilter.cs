namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Shared
{
    /// <summary>
    /// The filter of a connection rule's family types, saved with the rule.
    /// </summary>
    public class ConnectionFamilyTypeFilter
    {
    }
}
