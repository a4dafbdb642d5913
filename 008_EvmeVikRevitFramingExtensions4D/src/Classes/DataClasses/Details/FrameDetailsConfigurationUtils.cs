using System.Linq;
using EvmeVik.ElementUtils.ReflectionUtils;
using EvmeVik.Repository.Configuration.Interfaces;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingMissingTypes;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Details
{
    public static class FrameDetailsConfigurationUtils
    {
        /// <summary>
        /// True when every type the configuration names is among the given cached types (by unique
        /// id, else by family and type name). Each missing one is remembered as originally not
        /// found and logged for the configuration's missing-types report.
        /// </summary>
        public static bool IsAllTypesValid(IXmlConfigurationBase config, params BeamTypesCahce[] caches)
        {
            return IsAllTypesValid(config, "", caches);
        }

        /// <summary>
        /// As above; a serialized (opening) type is logged with the configuration's path.
        /// </summary>
        public static bool IsAllTypesValid(IXmlConfigurationBase config, string configurationPath, params BeamTypesCahce[] caches)
        {
            var symbols = caches.Where(c => c != null).SelectMany(c => c.Types).ToList();
            var allValid = true;
            foreach (var type in config.FindPropertiesOfTypeFramingMissingTypesReport<CommonTypeInfoBase>())
            {
                if (symbols.Any(s => s.UniqueId == type.TypeUID || (s.FamilyName == type.TypeFamilyName && s.Name == type.TypeName)))
                    continue;
                allValid = false;
                if (type.OriginallyNotFoundInProject == null)
                    type.OriginallyNotFoundInProject = new OriginalTypeInfoNotFoundInCurrentProject(type);
                var message = type.TypeFamilyName + ": " + type.TypeName;
                if (type is SerializedType serialized)
                    FramingMissingTypesErrorLoger.Log(serialized, config.GUID, message, configurationPath);
                else
                    FramingMissingTypesErrorLoger.Log(type, config.GUID, message);
            }
            return allValid;
        }
    }
}
