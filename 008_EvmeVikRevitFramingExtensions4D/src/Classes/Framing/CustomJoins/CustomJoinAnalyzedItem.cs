using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.CustomJoins
{
    /// <summary>
    /// A member of a custom join laid out: its symbol, the move from the layout origin to its
    /// centre along the layout (x) and the move across the wall (y).
    /// </summary>
    public class CustomJoinAnalyzedItem
    {
        public CustomJoinAnalyzedItem(CustomJoinItemWithType item, CustomJoinItemSymbol symbol, XYZ translationFromZeroXAxis, XYZ translationFromXAxisToYAxis)
        {
            Item = item;
            Symbol = symbol;
            TranslationFromZeroXAxis = translationFromZeroXAxis;
            TranslationFromXAxisToYAxis = translationFromXAxisToYAxis;
        }

        public CustomJoinItemWithType Item { get; }

        public CustomJoinItemSymbol Symbol { get; }

        public XYZ TranslationFromZeroXAxis { get; }

        public XYZ TranslationFromXAxisToYAxis { get; }
    }
}
