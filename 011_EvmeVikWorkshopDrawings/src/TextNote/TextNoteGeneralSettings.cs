using EvmeVik.Common.Model;

namespace EvmeVik.WorkshopDrawings.TextNote
{
    /// <summary>
    /// The text note type the notes of a rule are created with.
    /// </summary>
    public class TextNoteGeneralSettings
    {
        public DisplayModel TextNoteType { get; set; } = new DisplayModel();
    }
}
