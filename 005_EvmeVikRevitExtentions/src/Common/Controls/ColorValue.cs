/*
 * Holds one legend entry, fixed at construction: a colour, its caption and a description that
 * ColorsLegendBase shows as a tooltip when it is not empty.
 */
using System.Drawing;

namespace EvmeVik.Revit.Extentions.Common.Controls
{
    /// <summary>
    /// An entry of a colour legend.
    /// </summary>
    public class ColorValue
    {
        public ColorValue(Color color, string caption, string description)
        {
            Color = color;
            Caption = caption;
            Description = description;
        }

        public Color Color { get; private set; }

        public string Caption { get; private set; }

        public string Description { get; private set; }
    }
}
