using Autodesk.Revit.DB;
using EvmeVik.Utilities.AppDomainUtils;

namespace EvmeVik.Revit.FramingExtensions4D
{
    /// <summary>
    /// Parameters of the running framing tool: the metric or imperial configuration set of the
    /// document (set at start-up), the kind of tool, and the names of the parameters it writes.
    /// </summary>
    public static class GLOBAL_PARAMETERS
    {
        /// <summary>
        /// The configuration set, "Metric" or "Imperial", named after the document's units.
        /// </summary>
        public static string CONF_PREFIX { get; set; } = "Metric";

        public static string CONF_PREFIX_SHORT { get; set; } = "M";

        public static DisplayUnit DUT { get; set; } = DisplayUnit.METRIC;

        public static bool IsFramingTool { get; set; }

        public static bool UseSepartateMetricAndImperialWorkshops { get; set; }

        /// <summary>
        /// Whether the running tool is the truss tool, as its start-up records it.
        /// </summary>
        public static bool IsTruss => ConfigAppDomain.GetValue("IsTrussTool", "false") == "true";

        public const string BUILD_IN_PLACE = "FM Build In Place";

        public const string EXCLUDE_FROM_ASSEMBLY_IF_PARAMETER_TRUE = "FM Exclude From Assembly";

        public const string IS_ASSEMBLY_INSTANCE_MAIN_ASSEMBLY = "FM Main Assembly";

        /// <summary>
        /// The folder of the frame dimensioning (workshop) configurations.
        /// </summary>
        public static string GetDimensioningConfigPath()
        {
            return Classes.Utils.ConfigurationRepositoryPathUtils.GetPathToFrameDimensioningConfigurationsMainFolder();
        }

        /// <summary>
        /// The folder of the workshop drawing configurations, as start-up stored it.
        /// </summary>
        public static string GetWorkshopDrawingConfigurationPath()
        {
            return ConfigAppDomain.GetValue("ApplicationData_SubProductD25_HACK", "");
        }
    }
}
