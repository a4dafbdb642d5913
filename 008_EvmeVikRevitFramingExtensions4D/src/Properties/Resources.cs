namespace EvmeVik.Revit.FramingExtensions4D.Properties
{
    /// <summary>
    /// The product folder the framing tools keep their settings under in the application data
    /// folder (FramingStartupUtils uses it as the parent folder).
    /// </summary>
    internal static class Resources
    {
        internal static string ApplicationData_ProductD25
        {
            get { return "EVMEVIK"; }
        }
    }
}
