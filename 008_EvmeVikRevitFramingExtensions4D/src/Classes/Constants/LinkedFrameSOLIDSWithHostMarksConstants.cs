namespace EvmeVik.Revit.FramingExtensions4D.Classes.Constants
{
    /// <summary>
    /// Constants of frame solids linked with their host's marks. The makeshift views controller
    /// imports it statically and uses none of its members.
    /// </summary>
    public static class LinkedFrameSOLIDSWithHostMarksConstants
    {
    }
}
