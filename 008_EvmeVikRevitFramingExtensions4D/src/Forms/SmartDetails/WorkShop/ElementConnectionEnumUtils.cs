using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop
{
    public static class ElementConnectionEnumUtils
    {
        /// <summary>
        /// The end connections (L, T, V joins) are offered for a rule connecting by joins; "always"
        /// (Free) for every rule.
        /// </summary>
        public static bool IsConnectionAllowed(EndConnections connection, SDRule rule)
        {
            return connection == EndConnections.Free || rule?.ConnTypeSettings?.ConnectionType.IsLtJoins() == true;
        }
    }
}
