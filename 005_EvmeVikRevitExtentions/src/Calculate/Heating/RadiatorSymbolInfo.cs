/*
 * Holds one Revit family type together with a power and a length value, and prints all three as
 * semicolon-separated text.
 */
using EvmeVik.Revit.Extentions.Classes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace EvmeVik.Revit.Extentions.Calculate.Heating {
    public class RadiatorSymbolInfo {
        public FamilySymbol symbol;
        public double Power, Length;
        public RadiatorSymbolInfo(FamilySymbol symbol, double Power, double Length) {
            this.symbol = symbol;
            this.Power = Power;
            this.Length = Length;
        }
        public override string ToString() {
            // For example, Id 123, Power 1500 and Length 2 give
            // "symbolId=123;Power=1500;Length=2"; a null symbol throws here.
            return "symbolId=" + symbol.Id + ";Power=" + Power + ";Length=" + Length;
        }
    }
}
