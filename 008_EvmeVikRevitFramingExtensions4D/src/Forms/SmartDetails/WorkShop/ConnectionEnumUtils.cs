using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop
{
    public static class ConnectionEnumUtils
    {
        /// <summary>
        /// The connection directions the rule's connection type offers: the joint connections for
        /// joins, top and bottom (by own or other faces) for element faces, the top and bottom
        /// or the left and right ones for the vertical or horizontal types (their intersection
        /// point variants for connections, the own hosted ones for own nested connections), start
        /// and end for start and end connections and the perimeter for a floor perimeter. No
        /// connection offers none, whatever the detail family.
        /// </summary>
        public static bool IsConnectionRuleAllowed(ConnectionDirection direction, SDRule rule, string detailFamilyName)
        {
            var connectionType = rule?.ConnTypeSettings?.ConnectionType ?? ConnectionType.none;
            if (connectionType.IsLtJoins())
                return direction.IsConnection();
            switch (connectionType)
            {
                case ConnectionType.TopAndBottomFaces:
                    return direction.IsFacesStrict() || direction == ConnectionDirection.TopAndBottomOwnFaces || IsOneOf(direction,
                        ConnectionDirection.Top, ConnectionDirection.Bottom, ConnectionDirection.TopAndBottom);
                case ConnectionType.Vertical:
                case ConnectionType.VerticalNoIntersection:
                case ConnectionType.VerticalParallelElementBelowAbove:
                    return IsOneOf(direction, ConnectionDirection.Top, ConnectionDirection.Bottom, ConnectionDirection.TopAndBottom);
                case ConnectionType.VerticalConnections:
                    return IsOneOf(direction, ConnectionDirection.TopByIntersectionPointBased, ConnectionDirection.BottomByIntersectionPointBased,
                        ConnectionDirection.TopAndBottomByIntersectionPointBased);
                case ConnectionType.VerticalOwnNestedConnections:
                    return IsOneOf(direction, ConnectionDirection.TopByIntersectionPointBasedOwnHosted, ConnectionDirection.BottomByIntersectionPointBasedOwnHosted,
                        ConnectionDirection.TopAndBottomByIntersectionPointBasedOwnHosted);
                case ConnectionType.Horizontal:
                case ConnectionType.HorizontalNoIntersection:
                case ConnectionType.HorizontalRealIntersection:
                    return IsOneOf(direction, ConnectionDirection.Left, ConnectionDirection.Right, ConnectionDirection.LeftAndRight);
                case ConnectionType.HorizontalConnections:
                    return IsOneOf(direction, ConnectionDirection.LeftByIntersectionPointBased, ConnectionDirection.RightByIntersectionPointBased,
                        ConnectionDirection.LeftAndRightByIntersectionPointBased);
                case ConnectionType.HorizontalOwnNestedConnections:
                    return IsOneOf(direction, ConnectionDirection.LeftByIntersectionPointBasedOwnHosted, ConnectionDirection.RightByIntersectionPointBasedOwnHosted,
                        ConnectionDirection.LeftAndRightByIntersectionPointBasedOwnHosted);
                case ConnectionType.StartEndConnections:
                    return IsOneOf(direction, ConnectionDirection.Start, ConnectionDirection.End, ConnectionDirection.StartAndEnd,
                        ConnectionDirection.FreeStart, ConnectionDirection.FreeEnd, ConnectionDirection.FreeEndPoint);
                case ConnectionType.FloorPerimeter:
                    return direction == ConnectionDirection.Perimeter;
                default:
                    return false;
            }
        }

        private static bool IsOneOf(ConnectionDirection direction, params ConnectionDirection[] directions)
        {
            return System.Array.IndexOf(directions, direction) >= 0;
        }
    }
}
