using EvmeVik.Revit.CutOpeningPro.Forms.Controllers;
using EvmeVik.Revit.Extentions.BIDGUI.CommandsController;

namespace EvmeVik.Revit.CutOpeningPro.Forms.MenuControllers
{
    /// <summary>
    /// The dampers mapping grid's commands: the grid's own, without deleting, since its rows are
    /// the document's hosting types.
    /// </summary>
    public class BidDataMenuCommands_DampersConfiguration : BidDataCommandsController
    {
        public BidDataMenuCommands_DampersConfiguration(UcBidDataDampersConfiguration bidData)
            : base(bidData)
        {
            HiddenCommands.Add(EvmeVik.Revit.Extentions.BIDGUI.GlobalConstants.menuItemDeleteElements);
        }
    }
}
