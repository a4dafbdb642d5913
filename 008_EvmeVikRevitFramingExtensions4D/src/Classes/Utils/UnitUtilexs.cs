using System;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// Values in a document's display units (millimetres or feet, degrees) turned into Revit's
    /// internal units (feet, radians). A document without units counts as metric.
    /// </summary>
    public static class UnitUtilexs
    {
        private const double MillimetresPerFoot = 304.8;

        public static double Document_Length_DUT_ToApi(double value, Document document)
        {
            return document == null || document.DisplayUnitSystem == DisplayUnit.METRIC ? value / MillimetresPerFoot : value;
        }

        public static double Document_Angle_DUT_ToApi(double value, Document document)
        {
            return value * Math.PI / 180;
        }
    }
}
