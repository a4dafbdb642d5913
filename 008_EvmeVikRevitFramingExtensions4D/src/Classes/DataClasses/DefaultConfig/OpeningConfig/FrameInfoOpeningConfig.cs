using System;
using Autodesk.Revit.DB.Structure;
using EvmeVik.Repository.Configuration.Interfaces;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Details;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningConfig
{
    /// <summary>
    /// A stored configuration of how a frame frames one kind of opening: its name, its id and
    /// whether all the member types it names are loaded.
    /// </summary>
    public class FrameInfoOpeningConfig : IXmlConfigurationBase
    {
        public string GUID { get; set; } = Guid.NewGuid().ToString();

        public string ConfigurationName { get; set; } = "";

        public bool IsValid { get; set; } = true;

        /// <summary>
        /// Where the configuration stands: after the given start, the bearing configuration type
        /// and the opening kind it is for, then its own name.
        /// </summary>
        public string GetFullPath(FrameConfigurationData data, string path)
        {
            return path + data?.BearingTypeOf + " -> " + data?.OpeningType + " -> " + ConfigurationName;
        }

        /// <summary>
        /// True when every member type the configuration names is among the cached types; missing
        /// ones are logged under this configuration with its path.
        /// </summary>
        public bool IsAllOpeningTypesValid(StructuralMaterialType materialType, BeamTypesCahce beamCache, string fullPath)
        {
            return FrameDetailsConfigurationUtils.IsAllTypesValid(this, fullPath, beamCache);
        }
    }
}
