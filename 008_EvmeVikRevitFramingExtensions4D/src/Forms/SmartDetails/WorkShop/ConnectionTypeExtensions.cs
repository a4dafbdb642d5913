namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop
{
    /// <summary>
    /// Groups of connection types: none is no connection; the join types connect L and T joints;
    /// top and bottom element faces connect by faces.
    /// </summary>
    public static class ConnectionTypeExtensions
    {
        public static bool IsValidConnection(this ConnectionType connectionType)
        {
            return connectionType != ConnectionType.none;
        }

        public static bool IsLtJoins(this ConnectionType connectionType)
        {
            return connectionType == ConnectionType.WallJoins
                   || connectionType == ConnectionType.PartJoins
                   || connectionType == ConnectionType.StrFramingJoins
                   || connectionType == ConnectionType.StrColumnToStrFramingJoins;
        }

        public static bool IsFacesConnection(this ConnectionType connectionType)
        {
            return connectionType == ConnectionType.TopAndBottomFaces;
        }
    }
}
