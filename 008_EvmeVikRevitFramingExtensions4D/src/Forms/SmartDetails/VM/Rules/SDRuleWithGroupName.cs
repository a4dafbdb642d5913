using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    /// <summary>
    /// Pairs a rule with the group it is shown under and that group's configuration.
    /// </summary>
    public class SDRuleWithGroupName
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor.
        /// </summary>
        public SDRuleWithGroupName() { }
        public SDRule rule { get; set; }   // Сам объект правила
        public string Name { get; set; }   // Имя группы, в котором размещается данное правило
        public SmartDetailsConfiguration DetailsConfig { get; set; } // Настройки группиовки
    }
}
