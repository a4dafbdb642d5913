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
    }
}
