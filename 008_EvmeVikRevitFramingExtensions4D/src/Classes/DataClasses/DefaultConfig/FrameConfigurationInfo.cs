using System;
using Autodesk.Revit.DB;
using EvmeVik.Repository.Configuration.Interfaces;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Details;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    /// <summary>
    /// A stored framing configuration as the configuration window lists it: its name, its id and
    /// whether all the types it names are present in the document.
    /// </summary>
    public class FrameConfigurationInfo : IXmlConfigurationBase
    {
        public string GUID { get; set; } = Guid.NewGuid().ToString();

        public string ConfigurationName { get; set; } = "";

        public bool IsValid { get; set; } = true;

        public DefaultWallFrameInfo DefaultWallFrame { get; set; } = new DefaultWallFrameInfo();

        /// <summary>
        /// The settings common to the whole frame that the configuration builds.
        /// </summary>
        public CommonWallFrameInfo CommonSettings { get; set; } = new CommonWallFrameInfo();

        /// <summary>
        /// True when every member and detail type the configuration names is loaded in the
        /// document (among the cached member and detail types); missing ones are logged under
        /// this configuration for its missing-types report.
        /// </summary>
        public bool IsAllTypesValid(Document doc, BeamTypesCahce beamCache, BeamTypesCahce details)
        {
            return FrameDetailsConfigurationUtils.IsAllTypesValid(this, beamCache, details);
        }
    }
}
