using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.CustomJoins
{
    /// <summary>
    /// The project's symbol a custom join member is placed with.
    /// </summary>
    public class CustomJoinItemSymbol
    {
        public CustomJoinItemSymbol(FamilySymbol symbol)
        {
            Symbol = symbol;
        }

        public FamilySymbol Symbol { get; }
    }
}
