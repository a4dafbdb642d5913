/*
 * Builds filters that read a parameter of Revit elements and names each one by a Guid string from
 * which it can be rebuilt. GetBuiltinParameterFilter and GetParameterFilter both end in Create,
 * which picks number or text criteria from the storage type. GetFilterByGuid parses a saved Guid
 * with GuidPattern, rebuilds the filter for one element through those two methods, swaps in name
 * providers for family and type, and then restores the Guid it was given.
 */
using System;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using EvmeVik.Common.DataConvertion;
using EvmeVik.Common.Filtering.Implementations.CriteriaComparers;
using EvmeVik.Common.Filtering.Implementations.FiltersBy;
using EvmeVik.Common.Filtering.Implementations.StringValueConverters;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.CommonControls.Filtering.Implementations.FiltersBy.ElementFilterBy;

namespace EvmeVik.CommonControls.Filtering.Implementations.FiltersBy
{
    /// <summary>
    /// Filters of elements by a parameter value. A filter's Guid names the parameter:
    /// "KEY-Type|Instance-DEFINITION-ID", KEY being the built-in parameter or the parameter name,
    /// DEFINITION the id of the element defining a non built-in parameter (-1 for built-in ones)
    /// and ID the parameter's id, e.g. "KEYNOTE_PARAM-Type--1--1140422".
    /// </summary>
    public static class ElementFilterByFactory
    {
        /// <summary>
        /// The key group is greedy, so hyphens inside a parameter name stay in the key; definition
        /// and id may be negative, as in the class example, which parses to key KEYNOTE_PARAM, kind
        /// Type, definition -1 and id -1140422.
        /// </summary>
        private static readonly Regex GuidPattern = new Regex(@"^(?<key>.+)-(?<kind>Type|Instance)-(?<definition>-?\d+)-(?<id>-?\d+)$");

        /// <param name="name">The shown name; null gives the built-in parameter's label.</param>
        public static IFilterBy<Element, Parameter, object> GetBuiltinParameterFilter(BuiltInParameter parameter, Document doc,
            StorageType storageType, string name, bool isInstance)
        {
            // The definition is written as -1. The id is the enum's integer, which is negative for
            // built-in parameters.
            string guid = string.Format("{0}-{1}--1-{2}", parameter, isInstance ? "Instance" : "Type", (int)parameter);
            return Create(guid, name ?? LabelUtils.GetLabelFor(parameter), new ElementParameterValueProvider(doc, parameter, null, isInstance), storageType);
        }

        public static IFilterBy<Element, Parameter, object> GetParameterFilter(Parameter parameter, Document doc, bool isInstance)
        {
            // A parameter whose id is a defined built-in value takes the built-in path, so its
            // Guid matches the one GetBuiltinParameterFilter makes directly.
            BuiltInParameter builtInParameter = BuiltInParameterOf(parameter);
            if (builtInParameter != BuiltInParameter.INVALID)
                return GetBuiltinParameterFilter(builtInParameter, doc, parameter.StorageType, parameter.Definition.Name, isInstance);

            // Definition and id are both the parameter's id, so a parameter "Mark2" with id 345
            // gives "Mark2-Instance-345-345".
            string guid = string.Format("{0}-{1}-{2}-{2}", parameter.Definition.Name, isInstance ? "Instance" : "Type", parameter.Id.IntegerValue);
            return Create(guid, parameter.Definition.Name, new ElementParameterValueProvider(doc, BuiltInParameter.INVALID, parameter.Definition.Name, isInstance), parameter.StorageType);
        }

        public static bool IsValidParameterForFiltering(Parameter parameter)
        {
            // Parameters that store nothing (StorageType.None) cannot be compared and are
            // excluded.
            return parameter?.Definition != null && !string.IsNullOrEmpty(parameter.Definition.Name) && parameter.StorageType != StorageType.None;
        }

        /// <summary>
        /// The filter a Guid names, made for the element's parameter (its type's for a type
        /// parameter); family and type name filters read those names. Null when the Guid names
        /// no parameter filter or the element has no such parameter.
        /// </summary>
        internal static IFilterBy<Element, Parameter, object> GetFilterByGuid(string guid, Element element)
        {
            Match match = GuidPattern.Match(guid ?? "");
            if (!match.Success)
                return null;

            bool isInstance = match.Groups["kind"].Value == "Instance";
            // For a type filter the element's type supplies the storage type and the parameter
            // lookup.
            Element source = isInstance || element is ElementType ? element : element.Document?.GetElement(element.GetTypeId());
            string key = match.Groups["key"].Value;
            FilterBy<Element, Parameter, object> filter = null;
            // The built-in path needs an id other than -1 and a key that parses as the enum; any
            // other key is looked up by name.
            if (int.Parse(match.Groups["id"].Value) != -1 && Enum.TryParse(key, out BuiltInParameter builtInParameter))
            {
                // When the element lacks the parameter, the storage type falls back to String,
                // giving text criteria. The cast holds because Create returns a FilterBy.
                filter = (FilterBy<Element, Parameter, object>)GetBuiltinParameterFilter(builtInParameter, element.Document,
                    source?.get_Parameter(builtInParameter)?.StorageType ?? StorageType.String, null, isInstance);
                // Family and type names are read from the element type by these providers rather
                // than from the parameter value.
                if (builtInParameter == BuiltInParameter.ELEM_FAMILY_PARAM)
                    filter.ValueProvider = new FamilyNameProvider();
                if (builtInParameter == BuiltInParameter.ELEM_TYPE_PARAM)
                    filter.ValueProvider = new TypeNameProvider();
            }
            else if (source?.LookupParameter(key) is Parameter parameter)
            {
                filter = (FilterBy<Element, Parameter, object>)GetParameterFilter(parameter, element.Document, isInstance);
            }

            // Resetting the Guid keeps it equal to the saved one, which
            // FilteringRulesConverterToFilter matches by, even when the rebuilt Guid would differ.
            if (filter != null)
                filter.Guid = guid;
            return filter;
        }

        private static BuiltInParameter BuiltInParameterOf(Parameter parameter)
        {
            int id = parameter.Id.IntegerValue;
            // Ids that are not enum members give INVALID, so they are treated as named parameters.
            return id != -1 && Enum.IsDefined(typeof(BuiltInParameter), id) ? (BuiltInParameter)id : BuiltInParameter.INVALID;
        }

        private static FilterBy<Element, Parameter, object> Create(string guid, string name, ElementParameterValueProvider valueProvider, StorageType storageType)
        {
            // ElementId and String parameters get text criteria, matching the string that
            // ElementParameterValueProvider returns for element ids.
            bool isNumber = storageType == StorageType.Double || storageType == StorageType.Integer;
            return new FilterBy<Element, Parameter, object>
            {
                Guid = guid,
                Name = name,
                ValueProvider = valueProvider,
                AvailableCriterias = isNumber ? CriteriaComparerFactory.GetNumberCriterias() : CriteriaComparerFactory.GetTextCriterias(),
                CriteriaValueConverterFromApi = isNumber ? new NumberValueConverter(storageType == StorageType.Integer) : (IDataConverter)new TextValueConverter()
            };
        }
    }
}
