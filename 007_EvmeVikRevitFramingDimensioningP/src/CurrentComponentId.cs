/*
 * Holds the identifier used to find this software's component and to label load errors.
 */
namespace EvmeVik.Revit.FramingDimensioning.Plugin
{
    internal class CurrentComponentId
    {
        public static string Id = "CCC";
    }
}
