using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.Extentions.BIDGUI
{
    public static class GlobalConstantsBid
    {
        /// <summary>
        /// The element fields a grid can group by; each is a column of every table.
        /// </summary>
        public static readonly List<string> BidGroupingParameters = new List<string>
        {
            "Category", "Family", "Type", "Level", "Phase", "Mark", "Type Mark", "Document", "Id",
            "System Name", "System Type", "Space Number", "Zone Name"
        };

        /// <summary>
        /// Parameters a schedule lists but cannot filter by.
        /// </summary>
        public static readonly List<int> ScheduleNoFiltersparameters = new List<int>
        {
            (int)BuiltInParameter.ELEM_CATEGORY_PARAM
        };
    }
}
