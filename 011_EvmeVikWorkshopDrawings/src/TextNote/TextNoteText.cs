using EvmeVik.Common.Model;

namespace EvmeVik.WorkshopDrawings.TextNote
{
    /// <summary>
    /// The text of a dimension's note and the parameter its comment is read from.
    /// </summary>
    public class TextNoteText
    {
        public string Text { get; set; }
        public DisplayModel Parameter { get; set; }
    }
}
