using System;
using Autodesk.Revit.DB.Structure;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.Repository.Configuration.Interfaces;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Details;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningConfig
{
    /// <summary>
    /// A stored configuration of openings framed together (joined): its name, its id and whether
    /// all the member types it names are loaded.
    /// </summary>
    public class JoinedOpeningConfig : IXmlConfigurationBase
    {
        public string GUID { get; set; } = Guid.NewGuid().ToString();

        public string ConfigurationName { get; set; } = "";

        public bool IsValid { get; set; } = true;

        /// <summary>
        /// True when every member type the configuration names is among the cached types; missing
        /// ones are logged under this configuration.
        /// </summary>
        public bool IsAllOpeningTypesValid(StructuralMaterialType materialType, BeamTypesCahce beamCache, TypesFilter typesFilter)
        {
            return FrameDetailsConfigurationUtils.IsAllTypesValid(this, "", beamCache);
        }
    }
}
