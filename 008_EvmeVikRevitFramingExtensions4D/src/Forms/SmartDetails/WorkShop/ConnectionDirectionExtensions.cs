namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop
{
    /// <summary>
    /// Groups of connection directions: the joint connections (T, L, butt, end, X) with their start
    /// and end variants, and the directions that only element faces give.
    /// </summary>
    public static class ConnectionDirectionExtensions
    {
        public static bool IsConnection(this ConnectionDirection direction)
        {
            switch (direction.ConvertToSimpleConnectionFromStartOrEndConnection())
            {
                case ConnectionDirection.TConnection:
                case ConnectionDirection.TButtConnection:
                case ConnectionDirection.LConnection:
                case ConnectionDirection.LButtConnection:
                case ConnectionDirection.EndConnection:
                case ConnectionDirection.XConnection:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The top or bottom by own or other faces; only the top and bottom faces connection uses
        /// them.
        /// </summary>
        public static bool IsFacesStrict(this ConnectionDirection direction)
        {
            return direction == ConnectionDirection.TopOwnFaces
                   || direction == ConnectionDirection.TopOtherFaces
                   || direction == ConnectionDirection.BottomOwnFaces
                   || direction == ConnectionDirection.BottomOtherFaces;
        }

        public static bool IsLButtConnection(this ConnectionDirection direction)
        {
            return direction.ConvertToSimpleConnectionFromStartOrEndConnection() == ConnectionDirection.LButtConnection;
        }

        public static bool IsStartOrEndConnectionVariation(this ConnectionDirection direction)
        {
            return direction.ConvertToSimpleConnectionFromStartOrEndConnection() != direction;
        }

        /// <summary>
        /// The start or end variant of a joint connection as the plain connection; any other
        /// direction as it is.
        /// </summary>
        public static ConnectionDirection ConvertToSimpleConnectionFromStartOrEndConnection(this ConnectionDirection direction)
        {
            switch (direction)
            {
                case ConnectionDirection.TButtConnectionStart:
                case ConnectionDirection.TButtConnectionEnd:
                    return ConnectionDirection.TButtConnection;
                case ConnectionDirection.LButtStartConnection:
                case ConnectionDirection.LButtEndConnection:
                    return ConnectionDirection.LButtConnection;
                case ConnectionDirection.EndConnectionStart:
                case ConnectionDirection.EndConnectionEnd:
                    return ConnectionDirection.EndConnection;
                case ConnectionDirection.LConnectionStart:
                case ConnectionDirection.LConnectionEnd:
                    return ConnectionDirection.LConnection;
                default:
                    return direction;
            }
        }
    }
}
