using Autodesk.Revit.DB;
using EvmeVik.Geometry;

namespace EvmeVik.ElementUtils.TypeUtils
{
    /// <summary>
    /// Geometry read from a framing member's type.
    /// </summary>
    public static class FamilySymbolUtils
    {
        /// <summary>
        /// The lines along the member's two sides: its location line moved half the type's width
        /// ("b") along the facing (facingLine) and against it (cutOffsetLine).
        /// </summary>
        public static void GetFacingAndCutOffsetLines(this FamilySymbol symbol, XYZ facing, Line locationLine,
            out Line facingLine, out Line cutOffsetLine)
        {
            XYZ offset = facing.Normalize() * (symbol.GetB() / 2);
            facingLine = Moved(locationLine, offset);
            cutOffsetLine = Moved(locationLine, offset.Negate());
        }

        private static Line Moved(Line line, XYZ offset)
        {
            return line.IsBound
                ? Line.CreateBound(line.GetEndPoint(0) + offset, line.GetEndPoint(1) + offset)
                : Line.CreateUnbound(line.Origin + offset, line.Direction);
        }
    }
}
