namespace EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    public static class JoinItemRotatedPositionTypeUtils
    {
        /// <summary>
        /// The placements against the connected wall: on its opposite side or outside near it.
        /// </summary>
        public static bool IsPositionNearConnectedWall(JoinItemRotatedPositionType position)
        {
            return position == JoinItemRotatedPositionType.OppositeSideOfConnectedWall ||
                   position == JoinItemRotatedPositionType.OutsideNearConnectedWall;
        }
    }
}
