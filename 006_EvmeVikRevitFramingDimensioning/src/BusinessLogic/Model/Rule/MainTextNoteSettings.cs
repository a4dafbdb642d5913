using EvmeVik.WorkshopDrawings.TextNote;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    /// <summary>
    /// The text note settings of a rule.
    /// </summary>
    public class MainTextNoteSettings
    {
        public TextNoteGeneralSettings TextNoteSettings { get; set; } = new TextNoteGeneralSettings();
    }
}
