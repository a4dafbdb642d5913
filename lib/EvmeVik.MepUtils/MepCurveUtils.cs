using Autodesk.Revit.DB;

namespace EvmeVik.MepUtils
{
    /// <summary>
    /// Reads the sizes of pipes.
    /// </summary>
    public static class MepCurveUtils
    {
        /// <summary>
        /// The pipe's outer diameter; null for an element that has none (a rectangular duct or a
        /// tray).
        /// </summary>
        public static double? GetPipeOuterDiameter(Element element)
        {
            return Read(element, BuiltInParameter.RBS_PIPE_OUTER_DIAMETER);
        }

        public static double? GetPipeInnerDiameter(Element element)
        {
            return Read(element, BuiltInParameter.RBS_PIPE_INNER_DIAM_PARAM);
        }

        private static double? Read(Element element, BuiltInParameter parameter)
        {
            Parameter p = element?.get_Parameter(parameter);
            return p != null && p.HasValue ? p.AsDouble() : (double?)null;
        }
    }
}
