using System.Drawing;

namespace EvmeVik.Revit.Extentions.Common.Controls.Modify3
{
    /// <summary>
    /// How a tree node is drawn.
    /// </summary>
    public class TreeViewNodeStyle
    {
        public Color TextColor { get; set; } = Color.Black;

        public bool Bold { get; set; }
    }
}
