using System.Collections.Generic;
using EvmeVik.WorkshopDrawings.Features.TextNoteFormula;

namespace EvmeVik.WorkshopDrawings.TextNote.TextNoteFormula
{
    /// <summary>
    /// The items a dimension text is built from, in order.
    /// </summary>
    public class TextNoteFormula
    {
        public List<TextNoteFormulaItem> SelectedItems { get; set; } = new List<TextNoteFormulaItem>();
    }
}
