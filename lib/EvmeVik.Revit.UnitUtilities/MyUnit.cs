using System;
using System.Globalization;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.UnitUtilities
{
    /// <summary>
    /// Converts values between the API's internal units (feet, radians) and the text a user reads
    /// and types in the document's display units: millimetres for a metric document, feet for an
    /// imperial one, degrees for angles.
    /// </summary>
    public static class MyUnit
    {
        private const double MillimetresPerFoot = 304.8;

        /// <summary>
        /// True for a data type shown in display units (a length or an angle).
        /// </summary>
        public static bool HasDisplayUnitType(ForgeTypeId unitType)
        {
            return unitType != null && (unitType == SpecTypeId.Length || unitType == SpecTypeId.Angle);
        }

        /// <summary>
        /// The internal value in the document's display units (lengths and angles; other values
        /// as they are).
        /// </summary>
        public static double CovertFromAPI(Document document, ForgeTypeId unitType, double value)
        {
            if (unitType == SpecTypeId.Angle)
                return value * 180 / Math.PI;
            if (unitType == SpecTypeId.Length)
                return IsMetric(document) ? value * MillimetresPerFoot : value;
            return value;
        }

        /// <summary>
        /// As CovertFromAPI, rounded to the display precision (whole millimetres, 1/256 foot,
        /// hundredths of a degree).
        /// </summary>
        public static double ConvertFromApiWithRounding(double value, ForgeTypeId unitType, Document document)
        {
            double shown = CovertFromAPI(document, unitType, value);
            if (unitType == SpecTypeId.Length)
                return IsMetric(document) ? Math.Round(shown) : Math.Round(shown * 256) / 256;
            return unitType == SpecTypeId.Angle ? Math.Round(shown, 2) : shown;
        }

        public static string ConvertFromApiToVisibleStringValue(double value, Document document, ForgeTypeId unitType)
        {
            return Format(ConvertFromApiWithRounding(value, unitType, document));
        }

        public static string ConvertFromApiToVisibleStringValue(double value, Document document, Parameter parameter)
        {
            return ConvertFromApiToVisibleStringValue(value, document, parameter?.Definition.GetDataType());
        }

        public static string ConvertLengthFromApiToVisibleStringValue(this double value, Document document)
        {
            return ConvertFromApiToVisibleStringValue(value, document, SpecTypeId.Length);
        }

        /// <summary>
        /// The length typed in display units, in feet; 0 for text that is not a number.
        /// </summary>
        public static double ConvertLengthToApiFromVisibleStringValue(string text, Document document)
        {
            bool converted = false;
            return ConvertLengthToApiFromVisibleStringValue(text, document, ref converted);
        }

        /// <summary>
        /// As the two-argument form; converted tells whether the text was a number.
        /// </summary>
        public static double ConvertLengthToApiFromVisibleStringValue(string text, Document document, ref bool converted)
        {
            converted = TryParse(text, out double shown);
            if (!converted)
                return 0;
            return IsMetric(document) ? shown / MillimetresPerFoot : shown;
        }

        /// <summary>
        /// The angle typed in degrees, in radians; errorFlag is set for text that is not a number.
        /// </summary>
        public static double ConvertAngleToApiFromVisibleStringValue(string text, Document document, out bool errorFlag)
        {
            errorFlag = !TryParse(text, out double degrees);
            return errorFlag ? 0 : degrees * Math.PI / 180;
        }

        private static bool IsMetric(Document document)
        {
            return document == null || document.DisplayUnitSystem == DisplayUnit.METRIC;
        }

        private static bool TryParse(string text, out double value)
        {
            return double.TryParse((text ?? "").Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        private static string Format(double value)
        {
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }
    }
}
