using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using EvmeVik.ElementUtils;

namespace EvmeVik.MepUtils
{
    /// <summary>
    /// Reads the system an MEP element belongs to: its classification, name, type and service.
    /// </summary>
    public static class MepSystemUtils
    {
        public static string GetSystemClassification(Element element)
        {
            return ParameterUtilsAc.GetParameterValueString(element?.get_Parameter(BuiltInParameter.RBS_SYSTEM_CLASSIFICATION_PARAM), true);
        }

        public static string GetSystemName(Element element)
        {
            return ParameterUtilsAc.GetParameterValueString(element?.get_Parameter(BuiltInParameter.RBS_SYSTEM_NAME_PARAM), true);
        }

        /// <summary>
        /// The element's piping or duct system type; null when it has none.
        /// </summary>
        public static Element GetSystemType(Element element)
        {
            Parameter type = element?.get_Parameter(BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM) ?? element?.get_Parameter(BuiltInParameter.RBS_DUCT_SYSTEM_TYPE_PARAM);
            return type == null || !type.HasValue ? null : element.Document.GetElement(type.AsElementId());
        }

        public static string GetSystemTypeName(Element element)
        {
            return GetSystemType(element)?.Name ?? "";
        }

        public static string GetServiceType(Element element)
        {
            return ParameterUtilsAc.GetParameterValueString(element?.get_Parameter(BuiltInParameter.RBS_SERVICE_TYPE_PARAM), true);
        }

        /// <summary>
        /// The kind of piping system, read from the classification ("Domestic Cold Water" is
        /// DomesticColdWater); UndefinedSystemType when it names none.
        /// </summary>
        public static PipeSystemType GetPipeSystemType(Element element)
        {
            string classification = (GetSystemClassification(element) ?? "").Replace(" ", "");
            return Enum.GetValues(typeof(PipeSystemType)).Cast<PipeSystemType>()
                .FirstOrDefault(t => string.Equals(t.ToString(), classification, StringComparison.OrdinalIgnoreCase));
        }
    }
}
