using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop
{
    /// <summary>
    /// Which layout directions a rule offers: the connected end and connection centre need a
    /// connection, and the real intersection a connection that is not by element faces.
    /// </summary>
    public static class LayoutDirectionEnumUtils
    {
        /// <summary>
        /// Every direction is allowed when the list is not filtered or no rule is known.
        /// </summary>
        public static bool IsLayoutDirectionAllowed(LayoutDirection direction, SDRule rule, bool filtered)
        {
            if (!filtered || rule?.ConnTypeSettings == null)
                return true;

            switch (direction)
            {
                case LayoutDirection.ConnectedEnd:
                case LayoutDirection.ConnectionCenter:
                    return rule.ConnTypeSettings.ConnectionType.IsValidConnection();
                case LayoutDirection.RealIntersection:
                    return AllowRealIntersectionAsYLayout(rule);
                default:
                    return true;
            }
        }

        public static bool AllowRealIntersectionAsYLayout(SDRule rule)
        {
            var connectionType = rule.ConnTypeSettings.ConnectionType;
            return connectionType.IsValidConnection() && !connectionType.IsFacesConnection();
        }
    }
}
