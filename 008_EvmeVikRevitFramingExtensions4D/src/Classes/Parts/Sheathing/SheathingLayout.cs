using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.Sheathing
{
    /// <summary>
    /// How a sheathing layer is divided into panels: the division profiles cut along vertical and
    /// along horizontal lines, and the gaps left between the panels.
    /// </summary>
    public class SheathingLayout
    {
        public ElementType VerticalDivisionSymbol { get; set; }

        public ElementType HorizontalDivisionSymbol { get; set; }

        public double VerticalGap { get; set; }

        public double HorizontalGap { get; set; }

        public ElementType GetVerticalDivisionSymbol()
        {
            return VerticalDivisionSymbol;
        }

        public ElementType GetHorizontalDivisionSymbol()
        {
            return HorizontalDivisionSymbol;
        }
    }
}
