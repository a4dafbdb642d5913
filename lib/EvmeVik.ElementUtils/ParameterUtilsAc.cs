using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Finds parameters by name (or any of several names), reads and writes their values and
    /// copies values between elements.
    /// </summary>
    public static class ParameterUtilsAc
    {
        /// <summary>
        /// Names of built-in parameters as the code writes them.
        /// </summary>
        public static class BuiltInParameterNames
        {
        }

        /// <summary>
        /// The element's parameter of this name; null when it has none.
        /// </summary>
        public static Parameter GetParameter(this Element element, string parameterName)
        {
            return element?.LookupParameter(parameterName);
        }

        public static Parameter GetParameter(this Element element, BuiltInParameter parameter)
        {
            return element?.get_Parameter(parameter);
        }

        /// <summary>
        /// The first of the element's parameters named by any of the ';'-separated names (the same
        /// parameter in several languages).
        /// </summary>
        public static Parameter GetMultiLanguageParameter(this Element element, string parameterName)
        {
            if (element == null || parameterName == null)
                return null;
            return parameterName.Split(';').Select(n => element.LookupParameter(n.Trim())).FirstOrDefault(p => p != null);
        }

        /// <summary>
        /// The value of that parameter as a double; 0 when the element has none.
        /// </summary>
        public static double GetMultiLanguageParameterValueAsDoubleNotNullable(this Element element, string parameterName)
        {
            Parameter parameter = GetMultiLanguageParameter(element, parameterName);
            return parameter == null ? 0 : parameter.GetParameterValueAsDoubleNotNullable();
        }

        /// <summary>
        /// As GetMultiLanguageParameter, only shared parameters counting.
        /// </summary>
        public static Parameter GetMultiLanguageSharedParameter(Element element, string parameterName)
        {
            if (element == null || parameterName == null)
                return null;
            var names = parameterName.Split(';').Select(n => n.Trim()).ToList();
            return element.GetOrderedParameters().FirstOrDefault(p => p.IsShared && names.Contains(p.Definition.Name));
        }

        /// <summary>
        /// The value as a double: a number parameter's value, an integer's as a double; 0 for no
        /// parameter, no value or text.
        /// </summary>
        public static double GetParameterValueAsDoubleNotNullable(this Parameter parameter)
        {
            if (parameter == null || !parameter.HasValue)
                return 0;
            switch (parameter.StorageType)
            {
                case StorageType.Double:
                    return parameter.AsDouble();
                case StorageType.Integer:
                    return parameter.AsInteger();
                default:
                    return 0;
            }
        }

        public static double GetParameterValueAsDoubleNotNullable(Element element, string parameterName)
        {
            return GetParameterValueAsDoubleNotNullable(GetParameter(element, parameterName));
        }

        /// <summary>
        /// The parameter's value as stored (double, int, string or ElementId); null when the
        /// element has no such parameter or it has no value.
        /// </summary>
        public static object GetParameterValue(Element element, BuiltInParameter parameter)
        {
            return GetValue(GetParameter(element, parameter));
        }

        /// <summary>
        /// The value as text: the string of a text parameter, else the value as shown; with
        /// emptyForNull, "" instead of null.
        /// </summary>
        public static string GetParameterValueString(this Parameter parameter, bool emptyForNull = false)
        {
            string value = null;
            if (parameter != null && parameter.HasValue)
                value = parameter.StorageType == StorageType.String ? parameter.AsString() : parameter.AsValueString();
            return value ?? (emptyForNull ? "" : null);
        }

        public static string GetParameterValueString(this Element element, BuiltInParameter parameter)
        {
            return GetParameterValueString(GetParameter(element, parameter), false);
        }

        /// <summary>
        /// The element's Mark; "" when it has none.
        /// </summary>
        public static string GetMark(this Element element)
        {
            return GetParameterValueString(GetParameter(element, BuiltInParameter.ALL_MODEL_MARK), true);
        }

        /// <summary>
        /// Writes the element's Mark; false when it has no writable Mark.
        /// </summary>
        public static bool SetMark(this Element element, string mark)
        {
            return SetParameterValue(GetParameter(element, BuiltInParameter.ALL_MODEL_MARK), mark);
        }

        /// <summary>
        /// Writes the value into the parameter, converted to its storage type. False when there
        /// is no parameter, it is read-only, or the value does not convert.
        /// </summary>
        public static bool SetParameterValue(this Parameter parameter, object value)
        {
            if (parameter == null || parameter.IsReadOnly)
                return false;
            try
            {
                switch (parameter.StorageType)
                {
                    case StorageType.Double:
                        return parameter.Set(Convert.ToDouble(value));
                    case StorageType.Integer:
                        return parameter.Set(value is bool flag ? (flag ? 1 : 0) : value is ElementId id ? id.IntegerValue : Convert.ToInt32(value));
                    case StorageType.String:
                        return parameter.Set(value?.ToString() ?? "");
                    case StorageType.ElementId:
                        return value is ElementId elementId ? parameter.Set(elementId) : value is Element element ? parameter.Set(element.Id) : parameter.Set(new ElementId(Convert.ToInt32(value)));
                    default:
                        return false;
                }
            }
            catch (FormatException)
            {
                return false;
            }
            catch (InvalidCastException)
            {
                return false;
            }
        }

        public static bool SetParameterValue(this Element element, string parameterName, object value)
        {
            return SetParameterValue(GetMultiLanguageParameter(element, parameterName), value);
        }

        public static bool SetParameterValue(this Element element, BuiltInParameter parameter, object value)
        {
            return SetParameterValue(GetParameter(element, parameter), value);
        }

        /// <summary>
        /// Writes a value typed by the user: a number parameter takes the text as a length in the
        /// document's display units (millimetres for metric, feet for imperial), anything else as
        /// SetParameterValue does.
        /// </summary>
        public static bool SetParameterValueNonApi(Document document, Parameter parameter, object value)
        {
            if (parameter == null)
                return false;
            if (parameter.StorageType == StorageType.Double && value is string text)
            {
                if (!double.TryParse(text.Replace(',', '.'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double number))
                    return false;
                double feet = document?.DisplayUnitSystem == DisplayUnit.METRIC ? number / 304.8 : number;
                return SetParameterValue(parameter, feet);
            }
            return SetParameterValue(parameter, value);
        }

        /// <summary>
        /// Copies values from the source element to the target: each target parameter named
        /// prefix + name takes the value of the source's parameter of that name, looked up on the
        /// source's type too when includeType. With overwrite false, a target that already holds a
        /// value keeps it. The group names where these parameters sit in the Revit UI.
        /// </summary>
        public static void CopyParameterValues(Element source, Element target, ForgeTypeId group, string prefix, bool includeType, bool overwrite)
        {
            if (source == null || target == null || string.IsNullOrEmpty(prefix))
                return;
            Element sourceType = includeType ? source.Document?.GetElement(source.GetTypeId()) : null;
            foreach (Parameter targetParameter in target.GetOrderedParameters())
            {
                string name = targetParameter.Definition.Name;
                if (!name.StartsWith(prefix) || targetParameter.IsReadOnly)
                    continue;
                if (!overwrite && targetParameter.HasValue)
                    continue;
                string sourceName = name.Substring(prefix.Length);
                Parameter sourceParameter = source.LookupParameter(sourceName) ?? sourceType?.LookupParameter(sourceName);
                if (sourceParameter == null || !sourceParameter.HasValue)
                    continue;
                object value = sourceParameter.StorageType == targetParameter.StorageType || targetParameter.StorageType != StorageType.String
                    ? GetValue(sourceParameter)
                    : GetParameterValueString(sourceParameter, true);
                SetParameterValue(targetParameter, value);
            }
        }

        private static object GetValue(Parameter parameter)
        {
            if (parameter == null || !parameter.HasValue)
                return null;
            switch (parameter.StorageType)
            {
                case StorageType.Double:
                    return parameter.AsDouble();
                case StorageType.Integer:
                    return parameter.AsInteger();
                case StorageType.String:
                    return parameter.AsString();
                case StorageType.ElementId:
                    return parameter.AsElementId();
                default:
                    return null;
            }
        }
    

        /// <summary>
        /// The element's parameters shown in the group whose names start with the prefix.
        /// </summary>
        public static List<Parameter> GetParametersInGroupWhichStartWith(this Element element, ForgeTypeId group, string prefix = "")
        {
            if (element == null || group == null)
                return new List<Parameter>();
            return element.GetOrderedParameters()
                .Where(p => p.Definition.GetGroupTypeId().TypeId == group.TypeId && p.Definition.Name.StartsWith(prefix ?? ""))
                .ToList();
        }

        /// <summary>
        /// A yes/no parameter of the element or, when it has none, of its type; false when neither
        /// has it or it holds no value.
        /// </summary>
        public static bool GetParameterValueAsBooleanNotNullableInstanceOrType(this Element element, string parameterName)
        {
            Parameter parameter = GetParameter(element, parameterName) ?? GetParameter(element?.Document?.GetElement(element.GetTypeId()), parameterName);
            return parameter != null && parameter.HasValue && parameter.StorageType == StorageType.Integer && parameter.AsInteger() != 0;
        }

        public static bool GetParameterValueInstaceOrTypeBooleanNotNulable(this Element element, string parameterName)
        {
            return GetParameterValueAsBooleanNotNullableInstanceOrType(element, parameterName);
        }

        /// <summary>
        /// True when the element carries a built-in width and height (a duct's, cable tray's or
        /// fabrication part's) that both hold a size.
        /// </summary>
        public static bool HasValidBuiltinWidthAndHeigthParametersWithValuesCheck(this Element element)
        {
            var pairs = new[]
            {
                (BuiltInParameter.RBS_CURVE_WIDTH_PARAM, BuiltInParameter.RBS_CURVE_HEIGHT_PARAM),
                (BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM, BuiltInParameter.RBS_CABLETRAY_HEIGHT_PARAM),
                (BuiltInParameter.FABRICATION_PART_WIDTH, BuiltInParameter.FABRICATION_PART_HEIGHT),
            };
            return element != null && pairs.Any(pair =>
                GetParameterValueAsDoubleNotNullable(element.get_Parameter(pair.Item1)) > 0 &&
                GetParameterValueAsDoubleNotNullable(element.get_Parameter(pair.Item2)) > 0);
        }
}
}
