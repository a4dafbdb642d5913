/*
 * Builds the grouping fields an element grid offers as virtual text parameters: nine common ones,
 * plus five mechanical ones on request. Each call creates new ParameterInfo objects, so a caller
 * may change or extend the returned list without affecting later calls.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.ElementExtentions;

namespace EvmeVik.Revit.Extentions.BIDGUI.BidDataTableBuilder
{
    /// <summary>
    /// The grouping fields of an element grid as parameters (virtual: their values come from the
    /// element, not from a parameter of it).
    /// </summary>
    public static class BidDataBidGroupingConstants
    {
        /// <summary>
        /// The order here is the order in which the grouping selection offers these fields.
        /// Document and Id carry INVALID because their values come from the element info, not from
        /// a Revit parameter.
        /// </summary>
        public static List<ParameterInfo> GetBidGroupingCommonParameterInfos()
        {
            return new List<ParameterInfo>
            {
                Create("Mark", BuiltInParameter.ALL_MODEL_MARK),
                Create("Type Mark", BuiltInParameter.ALL_MODEL_TYPE_MARK),
                Create("Document", BuiltInParameter.INVALID),
                Create("Id", BuiltInParameter.INVALID),
                Create("Category", BuiltInParameter.ELEM_CATEGORY_PARAM),
                Create("Phase", BuiltInParameter.PHASE_CREATED),
                Create("Family", BuiltInParameter.ELEM_FAMILY_PARAM),
                Create("Type", BuiltInParameter.ELEM_TYPE_PARAM),
                Create("Level", BuiltInParameter.SCHEDULE_LEVEL_PARAM)
            };
        }

        public static List<ParameterInfo> GetBidGroupingMechanicalParameterInfos()
        {
            return new List<ParameterInfo>
            {
                Create("System Name", BuiltInParameter.RBS_SYSTEM_NAME_PARAM),
                Create("System Type", BuiltInParameter.INVALID),
                Create("Space Name", BuiltInParameter.INVALID),
                Create("Space Number", BuiltInParameter.INVALID),
                Create("Zone Name", BuiltInParameter.INVALID)
            };
        }

        /// <summary>
        /// The common fields, and with addMechanicalParameters the system, space and zone ones.
        /// </summary>
        public static List<ParameterInfo> GetBidGroupingParameterInfos(bool addMechanicalParameters)
        {
            List<ParameterInfo> parameters = GetBidGroupingCommonParameterInfos();
            // With false, only the nine common fields are returned.
            if (addMechanicalParameters)
                parameters.AddRange(GetBidGroupingMechanicalParameterInfos());
            return parameters;
        }

        private static ParameterInfo Create(string name, BuiltInParameter builtInParameter)
        {
            // Every field is text, matching the string columns the table gives the grouping
            // fields.
            var parameterInfo = new ParameterInfo(name, StorageType.String);
            parameterInfo.BuiltinParam = builtInParameter;
            // The id is the built-in parameter's integer value. When a saved parameter is loaded,
            // a negative id is turned back into BuiltinParam, so the field survives a save and
            // load.
            parameterInfo.ParameterId = (int)builtInParameter;
            // Marks the value as taken from the element itself rather than read from one of its
            // parameters.
            parameterInfo.Virtual = true;
            return parameterInfo;
        }
    }
}
