/*
 * Two drop-down lists let the user pick the rectangular and the round opening family names, and
 * every selection change is written at once into the SelectedOpeningFamilyNames object given to
 * the constructor, which the control and its caller share. The lists start empty.
 * FillComboboxesWithFamilies loads the available names and preselects the stored ones.
 */
using System;
using System.Windows.Forms;
using EvmeVik.Revit.CutOpeningPro.Persistance.MepOpeningFamilies;

namespace EvmeVik.Revit.CutOpeningPro.Forms.Controllers
{
    /// <summary>
    /// Two lists to choose the rectangular and the round opening family from the library; a choice
    /// is written into OpeningsFamilyConfig at once.
    /// </summary>
    public class UCSelectedFamily : UserControl
    {
        /// <summary>
        /// DropDownList limits a choice to the listed library names; no free text can be typed.
        /// </summary>
        private readonly ComboBox _comboRectangular = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };

        private readonly ComboBox _comboRound = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };

        public UCSelectedFamily(SelectedOpeningFamilyNames openingsFamilyConfig)
        {
            OpeningsFamilyConfig = openingsFamilyConfig;
            TableLayoutPanel panel = new TableLayoutPanel { ColumnCount = 2, RowCount = 2, Dock = DockStyle.Fill, AutoSize = true };
            panel.Controls.Add(new Label { Text = "Rectangular", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            panel.Controls.Add(_comboRectangular, 1, 0);
            panel.Controls.Add(new Label { Text = "Round", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            panel.Controls.Add(_comboRound, 1, 1);
            Controls.Add(panel);
            AutoSize = true;
            Dock = DockStyle.Fill;
            // When nothing is selected, the "as string" cast yields null, so the stored name
            // becomes null.
            _comboRectangular.SelectedIndexChanged += (s, e) => OpeningsFamilyConfig.RectangularFamilyName = _comboRectangular.SelectedItem as string;
            _comboRound.SelectedIndexChanged += (s, e) => OpeningsFamilyConfig.RoundFamilyName = _comboRound.SelectedItem as string;
        }

        public SelectedOpeningFamilyNames OpeningsFamilyConfig { get; }

        /// <summary>
        /// Call after construction, and again whenever the available families change.
        /// </summary>
        public void FillComboboxesWithFamilies()
        {
            Fill(_comboRectangular, OpeningsFamilyConfig.AvailableRectangularFamilies.ToArray(), OpeningsFamilyConfig.RectangularFamilyName);
            Fill(_comboRound, OpeningsFamilyConfig.AvailableRoundFamilies.ToArray(), OpeningsFamilyConfig.RoundFamilyName);
        }

        /// <summary>
        /// The stored name is read into an argument before the list is cleared and refilled.
        /// </summary>
        private static void Fill(ComboBox combo, string[] families, string selected)
        {
            combo.Items.Clear();
            combo.Items.AddRange(families);
            combo.SelectedItem = selected;
        }
    }
}
