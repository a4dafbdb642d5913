namespace EvmeVik.Utilities.Properties
{
    /// <summary>
    /// The folder names ApplicationData builds its paths from, under the roaming application
    /// data folder. The values that ConfigAppDomain.InitAppDomain stores replace them per session.
    /// </summary>
    internal static class Resources
    {
        internal static string ApplicationData_ProductD25
        {
            get { return "EVMEVIK"; }
        }

        internal static string ApplicationData_SubProductD25
        {
            get { return "Utilities"; }
        }
    }
}
