using System;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    /// <summary>
    /// A stored framing configuration as the configuration window lists it: its name, its id and
    /// whether all the types it names are present in the document.
    /// </summary>
    public class FrameConfigurationInfo
    {
        public string GUID { get; set; } = Guid.NewGuid().ToString();

        public string ConfigurationName { get; set; } = "";

        public bool IsValid { get; set; } = true;

        /// <summary>
        /// The settings common to the whole frame that the configuration builds.
        /// </summary>
        public CommonWallFrameInfo CommonSettings { get; set; } = new CommonWallFrameInfo();
    }
}
