using System.Collections.Generic;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// The members of a custom join (a block of studs, a header, a corner ...), in order.
    /// </summary>
    public class CustomConnectionBaseBase
    {
        public List<CustomJoinItemWithType> Items { get; set; } = new List<CustomJoinItemWithType>();

        /// <summary>
        /// The number of members the join places: one per item.
        /// </summary>
        public int GetTotalBeamCount()
        {
            return Items.Count;
        }
    }
}
