/*
 * Validates an insulation thickness typed into a settings grid cell. The text is converted to an
 * internal length through MyUnit, using the Revit Document held in projectDocument. The value
 * fails if conversion fails, if it is below zero, or if it matches the thickness of another row in
 * the collection held in otherInsulations. Both inputs are typed as object, so they are cast here,
 * and a null value passes without any check.
 */
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigTemplates
{
    using System.Globalization;
    using System.Linq;
    using System.Windows.Controls;
    using Autodesk.Revit.DB;

    using EvmeVik.Geometry.Extensions;
    using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
    using EvmeVik.Revit.UnitUtilities;
    using EvmeVik.Utilities;
    using EvmeVik.Revit.WPFStyles.ObservableCollections;
    using System.Collections.Generic;

    public class ValidationRulesCOInsulations : ValidationRule
    {
        public object projectDocument { get; set; }

        public object otherInsulations { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value != null)
            {
                string valueInVisibleString = value.ToString();
                Document projDoc = projectDocument as Document;
                List<double> otherInsulationsValues = new List<double>();
                // Only duct, pipe, cable tray and conduit insulation collections are recognised; a
                // null or any other object leaves the list empty, so only the conversion and sign
                // checks apply.
                if (otherInsulations != null)
                {
                    if (otherInsulations is ObservableCollectionWithItemChangeEvent<InsulationDuctVM>)
                    {
                        // Rows flagged IsSelectedCellEdited are skipped, so the value is compared
                        // only with the other rows' Insulation values.
                        otherInsulationsValues = (otherInsulations as ObservableCollectionWithItemChangeEvent<InsulationDuctVM>).Where(ins => { return !ins.IsSelectedCellEdited; }).Select(ins => { return ins.Insulation; }).ToList();
                    }
                    else if (otherInsulations is ObservableCollectionWithItemChangeEvent<InsulationPipeVM>)
                    {
                        otherInsulationsValues = (otherInsulations as ObservableCollectionWithItemChangeEvent<InsulationPipeVM>).Where(ins => { return !ins.IsSelectedCellEdited; }).Select(ins => { return ins.Insulation; }).ToList();
                    }
                    else if (otherInsulations is ObservableCollectionWithItemChangeEvent<InsulationCableTrayVM>)
                    {
                        otherInsulationsValues = (otherInsulations as ObservableCollectionWithItemChangeEvent<InsulationCableTrayVM>).Where(ins => { return !ins.IsSelectedCellEdited; }).Select(ins => { return ins.Insulation; }).ToList();
                    }
                    else if (otherInsulations is ObservableCollectionWithItemChangeEvent<InsulationConduitVM>)
                    {
                        otherInsulationsValues = (otherInsulations as ObservableCollectionWithItemChangeEvent<InsulationConduitVM>).Where(ins => { return !ins.IsSelectedCellEdited; }).Select(ins => { return ins.Insulation; }).ToList();
                    }
                }
                // It starts true and is passed by ref to the converter, and from there on it is
                // the single pass or fail flag for every check below.
                bool isValueConverted = true;
                double result = MyUnit.ConvertLengthToApiFromVisibleStringValue(valueInVisibleString, projDoc, ref isValueConverted);
                if (isValueConverted && result.IsLessAndNotEqual(0))
                {
                    isValueConverted = false;
                }
                // The values are compared with IsDoublesEqual rather than ==. For example, if the
                // other rows hold 0.1 and 0.2, a value that converts to 0.2 fails.
                if (isValueConverted && otherInsulationsValues.Any(x => { return DoubleUtilities.IsDoublesEqual(x, result); }))
                {
                    isValueConverted = false;
                }

                if (!isValueConverted)
                {
                    return new ValidationResult(false, "Please enter non repeated and positive insulation thickness");
                }
            }
            return new ValidationResult(true, null);
        }
    }
}
