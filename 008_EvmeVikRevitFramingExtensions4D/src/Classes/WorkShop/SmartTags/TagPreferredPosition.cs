using System.Collections.Generic;
using System.Xml.Serialization;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>
    /// The preferred place of a smart tag and the choices offered for it (with their captions).
    /// </summary>
    public class TagPreferredPosition
    {
        public TagginRulePositionHorizontal Horizontal { get; set; } = TagginRulePositionHorizontal.Center;

        public TagginRulePositionVertical Vertical { get; set; } = TagginRulePositionVertical.Middle;

        [XmlIgnore]
        public Dictionary<TagginRulePositionHorizontal, string> TagginRulePositionHorizontalValues { get; set; }

        [XmlIgnore]
        public Dictionary<TagginRulePositionVertical, string> TagginRulePositionVerticalValues { get; set; }
    }
}
