using System.Collections.Generic;

namespace EvmeVik.WorkshopDrawings.Features.TextNoteFormula
{
    /// <summary>
    /// The items a dimension text is built from, in order.
    /// </summary>
    public class TextNoteFormula
    {
        public List<TextNoteFormulaItem> SelectedItems { get; set; } = new List<TextNoteFormulaItem>();
    }
}
