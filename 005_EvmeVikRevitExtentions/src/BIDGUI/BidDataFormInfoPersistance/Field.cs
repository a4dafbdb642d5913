using System.Collections.Generic;

namespace EvmeVik.Revit.Extentions.BIDGUI.BidDataFormInfoPersistance
{
    /// <summary>
    /// A field a grid can group by: a column name with its caption and the groups it is listed
    /// under.
    /// </summary>
    public class Field
    {
        public string Caption { get; set; }

        public string Name { get; set; }

        public string mlCode { get; set; }

        public List<string> GroupCollection { get; set; }
    }
}
