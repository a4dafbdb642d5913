/*
 * Validates an offset typed into a settings cell. The text is converted to an internal length
 * through MyUnit, using the Revit Document in projectDocument. The value fails if conversion fails
 * or the result is below zero, and a null value passes.
 */
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigTemplates
{
    using System.Globalization;
    using System.Windows.Controls;
    using Autodesk.Revit.DB;
    using EvmeVik.Geometry.Extensions;
    using EvmeVik.Revit.UnitUtilities;

    public class ValidationRulesCOOffsets : ValidationRule
    {
        public object projectDocument { get; set; }

        public object otherOffses { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value != null)
            {
                string valueInVisibleString = value.ToString();
                Document projDoc = projectDocument as Document;
                // It starts false here, so the value is rejected unless the converter sets it to
                // true.
                bool isValueConverted = false;
                double result = MyUnit.ConvertLengthToApiFromVisibleStringValue(valueInVisibleString, projDoc, ref isValueConverted);
                if (isValueConverted && result.IsLessAndNotEqual(0))
                {
                    isValueConverted = false;
                }
                if (!isValueConverted)
                {
                    return new ValidationResult(false, "Please enter non repeated and positive offset value");
                }
            }
            return new ValidationResult(true, null);
        }
    }
}
