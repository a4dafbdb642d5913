/*
 * Builds a colour legend inside a filling, auto-sizing flow panel. InitializeDefaultColors passes
 * the five standard parameter colours, with localized captions, to InitializeAdditionalColors.
 * That method appends one row per entry, holding a small bordered colour box followed by its
 * caption. Each call adds entries after the existing ones and never removes any, so calling both
 * methods shows the defaults and the extras together.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Ac.Mui;
using EvmeVik.Revit.Extentions.Common.Controls;

namespace EvmeVik.Revit.Extentions.Common.Controls.Modify2.SideBar
{
    /// <summary>
    /// The legend of an element grid's colours: a coloured box and a caption per entry.
    /// </summary>
    public class ColorsLegendBase : UserControl
    {
        public FlowLayoutPanel flowLayoutPanelColorValues;
        /// <summary>
        /// A single tooltip component serves all captions; SetToolTip gives each caption label its
        /// own text.
        /// </summary>
        private readonly ToolTip _toolTip = new ToolTip();

        public ColorsLegendBase()
        {
            flowLayoutPanelColorValues = new FlowLayoutPanel { Name = "flowLayoutPanelColorValues", Dock = DockStyle.Fill, AutoSize = true };
            Controls.Add(flowLayoutPanelColorValues);
            AutoSize = true;
        }

        /// <summary>
        /// The entries of the cell colours every grid uses.
        /// </summary>
        public void InitializeDefaultColors()
        {
            // These descriptions are empty, so the default entries get no tooltip.
            InitializeAdditionalColors(new List<ColorValue>
            {
                new ColorValue(GlobalColorValues.Color_instanceParameter, Localization.GetString("globalCaptionInstanceParameter", "Instance parameter"), ""),
                new ColorValue(GlobalColorValues.Color_typeParameter, Localization.GetString("globalCaptionTypeParameter", "Type parameter"), ""),
                new ColorValue(GlobalColorValues.Color_sharedParameter, Localization.GetString("globalCaptionSharedParameter", "Shared parameter"), ""),
                new ColorValue(GlobalColorValues.Color_readOnlyValue, Localization.GetString("globalCaptionReadOnly", "Read-only"), ""),
                new ColorValue(GlobalColorValues.Color_noParameter, Localization.GetString("globalCaptionNoParameter", "No parameter"), "")
            });
        }

        public void InitializeAdditionalColors(List<ColorValue> colorValues)
        {
            if (colorValues == null)
                return;
            foreach (ColorValue colorValue in colorValues)
            {
                // WrapContents is off so that the colour box and its caption stay on one line.
                var entry = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Margin = new Padding(3) };
                var box = new Panel { BackColor = colorValue.Color, Size = new Size(14, 14), BorderStyle = BorderStyle.FixedSingle, Margin = new Padding(0, 2, 3, 0) };
                var caption = new Label { Text = colorValue.Caption, AutoSize = true };
                entry.Controls.Add(box);
                entry.Controls.Add(caption);
                // The tooltip is attached to the caption label, not the colour box.
                if (!string.IsNullOrEmpty(colorValue.Description))
                    _toolTip.SetToolTip(caption, colorValue.Description);
                flowLayoutPanelColorValues.Controls.Add(entry);
            }
        }
    }
}
