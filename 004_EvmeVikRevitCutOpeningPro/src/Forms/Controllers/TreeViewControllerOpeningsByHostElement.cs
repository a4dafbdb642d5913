using System.Collections.Generic;
using System.Data;
using System.Linq;
using EvmeVik.Revit.CutOpeningPro.Models.HostElements;
using EvmeVik.Revit.Extentions.BIDGUI.UserControls;
using EvmeVik.Revit.Extentions.BIDGUI.Utils;

namespace EvmeVik.Revit.CutOpeningPro.Forms.Controllers
{
    /// <summary>
    /// The reversed tree: a node per host category, under it a node per host holding the rows of
    /// every pair in that host.
    /// </summary>
    public class TreeViewControllerOpeningsByHostElement : TreeViewControllerOpeningsByCuttingElement
    {
        public TreeViewControllerOpeningsByHostElement(UcBidData bidData)
            : base(bidData)
        {
        }

        protected override DataRow GetKeyRow(List<DataRow> pairRows)
        {
            return pairRows.FirstOrDefault(x => BidDataUtils.GetElementInfoFromDataGridRow(x)?.AdditionalElement is HostElement) ?? pairRows[0];
        }
    }
}
