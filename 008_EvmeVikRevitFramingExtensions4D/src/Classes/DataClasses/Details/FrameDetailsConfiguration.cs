using System;
using EvmeVik.Repository.Configuration.Interfaces;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Details
{
    /// <summary>
    /// A stored configuration of the details placed on frame members: its name, its id and
    /// whether all the detail types it names are present in the document.
    /// </summary>
    public class FrameDetailsConfiguration : IXmlConfigurationBase
    {
        public string GUID { get; set; } = Guid.NewGuid().ToString();

        public string ConfigurationName { get; set; } = "";

        public bool IsValid { get; set; } = true;
    }
}
