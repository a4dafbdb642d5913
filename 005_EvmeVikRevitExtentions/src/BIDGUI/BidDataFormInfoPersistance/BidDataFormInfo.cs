using System.Collections.Generic;

namespace EvmeVik.Revit.Extentions.BIDGUI.BidDataFormInfoPersistance
{
    /// <summary>
    /// What a grid saves of the user's choices: names (grouping fields or categories) or
    /// parameter columns.
    /// </summary>
    public class BidDataFormInfo
    {
        public List<string> Items { get; set; } = new List<string>();

        public List<BidDataFormParameter> Parameters { get; set; } = new List<BidDataFormParameter>();
    }
}
