using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM
{
    /// <summary>
    /// The tagging choice of a workshop view or tagging detail: the GUID of the chosen tagging
    /// configuration or tag family ("-1" for none) and the choices offered.
    /// </summary>
    public class TaggingConfigItem
    {
        public GuidAndName TaggingGUID { get; set; } = new GuidAndName("-1", "-1");

        [XmlIgnore]
        public List<GuidAndName> AllTemplates { get; set; }

        /// <summary>
        /// A choice the offered list does not hold (e.g. a tag family missing in this document)
        /// falls back to the first entry ("None"). Returns true when it did.
        /// </summary>
        public bool SetAndCheckIfTagFamilyIdMismatchOnDocument()
        {
            if (AllTemplates == null || AllTemplates.Count == 0)
            {
                return false;
            }
            if (TaggingGUID != null && AllTemplates.Any(x => x.GUID == TaggingGUID.GUID))
            {
                return false;
            }
            TaggingGUID = new GuidAndName(AllTemplates[0].GUID, AllTemplates[0].Name);
            return true;
        }
    }
}
