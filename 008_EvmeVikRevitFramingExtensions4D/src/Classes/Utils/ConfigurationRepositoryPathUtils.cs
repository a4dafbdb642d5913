using System.IO;
using EvmeVik.Utilities.AppDomainUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// Folders of the user's framing configurations, as the framing start-up stored them.
    /// </summary>
    public static class ConfigurationRepositoryPathUtils
    {
        /// <summary>
        /// The user settings folder of the main framing tool, shared by all framing tools.
        /// </summary>
        public static string GetFramingToolsMainToolFolder()
        {
            return ConfigAppDomain.GetValue("PelreLiaRevitBidExtentionsD25.MainTool.SpecialFolderForUserSpecificFiles", "");
        }

        /// <summary>
        /// The user settings folder of the running tool.
        /// </summary>
        public static string GetPathToCommonToolFolder()
        {
            return ConfigAppDomain.GetValue("PelreLiaRevitBidExtentionsD25.SpecialFolderForUserSpecificFiles", "");
        }

        public static string GetPathToFrameDimensioningConfigurationsMainFolder()
        {
            return Path.Combine(GetFramingToolsMainToolFolder(), "Frame Dimensioning Configurations");
        }
    }
}
