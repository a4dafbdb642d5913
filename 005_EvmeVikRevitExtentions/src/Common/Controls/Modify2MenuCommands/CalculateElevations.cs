using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands
{
    /// <summary>
    /// Elevations of elements by a calculation code: the reference system (S shared, P project,
    /// L level, LA level above) followed by the point measured (B bottom, C centre, T top), e.g.
    /// "PB" is the bottom in project coordinates.
    /// </summary>
    public static class CalculateElevations
    {
        /// <summary>
        /// Calculates the elevation of each element and, unless justCalculate, writes it into the
        /// element's parameter of that name (for L and LA measured from the given level). With
        /// useOwnTransaction the writes run in a transaction of their own. Returns the elevation
        /// of the last element (0 for none); an element without extent is skipped, and with
        /// reportErrors the user is told of it.
        /// </summary>
        public static double CalculateElevationss(string calculationCode, List<Element> elements, string parameterName, UIApplication uiApp, bool useOwnTransaction, Level level, bool reportErrors, bool justCalculate)
        {
            double result = 0;
            if (elements == null || string.IsNullOrEmpty(calculationCode))
                return result;
            string system = calculationCode.Substring(0, calculationCode.Length - 1);
            char position = calculationCode[calculationCode.Length - 1];
            Document doc = uiApp.ActiveUIDocument.Document;
            Transaction transaction = null;
            if (useOwnTransaction && !justCalculate)
            {
                transaction = new Transaction(doc, "Elevation");
                transaction.Start();
            }
            foreach (Element element in elements)
            {
                BoundingBoxXYZ box = element?.get_BoundingBox(null);
                if (box == null)
                {
                    if (reportErrors)
                        TaskDialog.Show("Elevation", "The element " + (element != null ? element.Id.ToString() : "") + " has no extent.");
                    continue;
                }
                double z = position == 'T' ? box.Max.Z : position == 'C' ? (box.Min.Z + box.Max.Z) / 2 : box.Min.Z;
                var point = new XYZ((box.Min.X + box.Max.X) / 2, (box.Min.Y + box.Max.Y) / 2, z);
                if (system == "S")
                    result = doc.ActiveProjectLocation.GetTotalTransform().OfPoint(point).Z;
                else if ((system == "L" || system == "LA") && level != null)
                    result = z - level.Elevation;
                else
                    result = z;
                if (!justCalculate && !string.IsNullOrEmpty(parameterName))
                {
                    Parameter parameter = element.LookupParameter(parameterName);
                    if (parameter != null && !parameter.IsReadOnly && parameter.StorageType == StorageType.Double)
                        parameter.Set(result);
                }
            }
            if (transaction != null)
                transaction.Commit();
            return result;
        }
    }
}
