namespace EvmeVik.Revit.FramingExtensions4D
{
    /// <summary>
    /// Which version of the framing tools this is: the 4D framing tools.
    /// </summary>
    public static class ToolVersion
    {
        public static bool Is4DFraming => true;
    }
}
