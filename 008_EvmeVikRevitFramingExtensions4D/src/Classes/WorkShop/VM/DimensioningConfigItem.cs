using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM
{
    /// <summary>
    /// The dimensioning configuration a workshop view is dimensioned with: its GUID ("-1" for
    /// none) and the configurations offered.
    /// </summary>
    public class DimensioningConfigItem
    {
        public GuidAndName DimensioningGUID { get; set; } = new GuidAndName("-1", "-1");

        [XmlIgnore]
        public List<GuidAndName> AllTemplates { get; set; }

        /// <summary>
        /// Offers the configurations; a saved one that is not among them becomes none.
        /// </summary>
        public void SetAllTemplates(List<GuidAndName> templates)
        {
            AllTemplates = templates;
            if (templates != null && (DimensioningGUID == null || templates.All(x => x.GUID != DimensioningGUID.GUID)))
            {
                DimensioningGUID = templates.FirstOrDefault(x => x.GUID == "-1") ?? new GuidAndName("-1", "-1");
            }
        }
    }
}
