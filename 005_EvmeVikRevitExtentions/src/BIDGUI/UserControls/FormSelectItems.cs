/*
 * Checklist dialog reached only through Select, since the constructor is private. _names runs
 * parallel to the list's items, so each row index maps back to its name whatever caption captionOf
 * gave it. Move keeps both lists in step, and Select turns the checked indices back into names
 * through _names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ac.Mui;

namespace EvmeVik.Revit.Extentions.BIDGUI.UserControls
{
    /// <summary>
    /// Lets the user check items of a list, and with ordering put them in order.
    /// </summary>
    public class FormSelectItems : Form
    {
        private readonly CheckedListBox _listItems;
        private readonly List<string> _names = new List<string>();
        private readonly bool _allowNone;

        private FormSelectItems(string title, List<string> names, List<string> selected, Func<string, string> captionOf, bool ordering, bool allowNone)
        {
            _allowNone = allowNone;
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            _listItems = new CheckedListBox { Name = "listItems", Dock = DockStyle.Fill, CheckOnClick = true };
            // Already selected names come first, in the order of selected, and those not in names
            // are dropped; the rest follow in the order of names. Example: names A, B, C with
            // selected C, A give C checked, A checked, B unchecked.
            foreach (string name in selected.Where(names.Contains).Concat(names.Where(x => !selected.Contains(x))))
            {
                _names.Add(name);
                _listItems.Items.Add(captionOf(name), selected.Contains(name));
            }
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var buttonCancel = new Button { Text = Localization.GetString("buttonCancel", "Cancel"), DialogResult = DialogResult.Cancel };
            var buttonOK = new Button { Text = Localization.GetString("buttonOK", "OK") };
            buttonOK.Click += (s, e) =>
            {
                // Without allowNone, OK with nothing checked does nothing and the form stays open;
                // Cancel or closing still returns null.
                if (_allowNone || _listItems.CheckedIndices.Count > 0)
                    DialogResult = DialogResult.OK;
            };
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonOK);
            // Up and Down are added after OK in the right-to-left flow, so they sit to its left.
            if (ordering)
            {
                var buttonDown = new Button { Text = Localization.GetString("buttonDown", "Down") };
                var buttonUp = new Button { Text = Localization.GetString("buttonUp", "Up") };
                buttonUp.Click += (s, e) => Move(-1);
                buttonDown.Click += (s, e) => Move(1);
                buttons.Controls.Add(buttonDown);
                buttons.Controls.Add(buttonUp);
            }
            Controls.Add(_listItems);
            // The button bar, added last, docks first at the bottom, and the list fills the rest.
            Controls.Add(buttons);
            CancelButton = buttonCancel;
            Size = new Size(360, 420);
        }

        /// <summary>
        /// The checked names in their order, or null when the user cancelled.
        /// </summary>
        public static List<string> Select(string title, List<string> names, List<string> selected, Func<string, string> captionOf, bool ordering, bool allowNone)
        {
            using (var form = new FormSelectItems(title, names, selected, captionOf, ordering, allowNone))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return null;
                // The indices are sorted, so names come back in the shown order, including moves
                // made with Up and Down.
                return form._listItems.CheckedIndices.Cast<int>().OrderBy(x => x).Select(x => form._names[x]).ToList();
            }
        }

        private void Move(int step)
        {
            int index = _listItems.SelectedIndex;
            int target = index + step;
            // Nothing happens with no selected item or at either end of the list.
            if (index < 0 || target < 0 || target >= _listItems.Items.Count)
                return;
            string name = _names[index];
            object item = _listItems.Items[index];
            // Removing an item drops its check mark, so it is read here and set again after the
            // insert.
            bool isChecked = _listItems.GetItemChecked(index);
            _names.RemoveAt(index);
            _listItems.Items.RemoveAt(index);
            _names.Insert(target, name);
            _listItems.Items.Insert(target, item);
            _listItems.SetItemChecked(target, isChecked);
            _listItems.SelectedIndex = target;
        }
    }
}
