using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.CutOpeningPro.Models.HostElements;
using EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping;
using EvmeVik.Revit.Extentions.BIDGUI.Utils;

namespace EvmeVik.Revit.CutOpeningPro.Forms.Controllers
{
    /// <summary>
    /// The element grid of the fire dampers form: the pairs' grid with the damper types mapped to
    /// the hosts, the tree's context menu and the "show opening host" switch.
    /// </summary>
    public class UcBidDataDampers : UcBidDataCO
    {
        public MappingInfo MappingConfig { get; set; }

        public TreeViewContexMenu TreeViewMenu { get; set; }

        private CheckBox _checkBoxShowHost;

        /// <summary>
        /// A check box above the grid: when it is cleared, the grid shows the pairs' damper rows
        /// without their host rows.
        /// </summary>
        public void CreateShowOpeningHostCheckBox()
        {
            _checkBoxShowHost = new CheckBox
            {
                Name = "checkBoxShowHost",
                Text = Ac.Mui.Localization.GetString("checkBoxShowHost"),
                Checked = GlobalParametersOpenings.ShowOpeninghostByDefault,
                AutoSize = true,
                Dock = DockStyle.Right
            };
            _checkBoxShowHost.CheckedChanged += (s, e) => treeView_AfterSelect(null, new TreeViewEventArgs(treeView.SelectedNode));
            panelMenu.Controls.Add(_checkBoxShowHost);
        }

        public override void ViewGridRows(DataTable t, TreeNode node, List<ElementInfoCS> viewOnlyElements)
        {
            base.ViewGridRows(t, node, viewOnlyElements);
            if (_checkBoxShowHost != null && !_checkBoxShowHost.Checked)
            {
                foreach (DataRow row in t.Rows.Cast<DataRow>().Where(x => BidDataUtils.GetElementInfoFromDataGridRow(x)?.AdditionalElement is HostElement).ToList())
                {
                    t.Rows.Remove(row);
                }
            }
        }
    }
}
