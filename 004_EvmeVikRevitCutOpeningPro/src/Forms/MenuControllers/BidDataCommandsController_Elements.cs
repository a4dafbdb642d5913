using EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.Forms.InsertModifyOpenings;
using EvmeVik.Revit.Extentions.BIDGUI.CommandsController;
using EvmeVik.Revit.Extentions.BIDGUI.UserControls;
using BIDGUIConstants = EvmeVik.Revit.Extentions.BIDGUI.GlobalConstants;

namespace EvmeVik.Revit.CutOpeningPro.Forms.MenuControllers
{
    /// <summary>
    /// The openings grid's commands when no other controller is given: in the insert/modify
    /// openings form, agree with or undo the changes and join or unjoin openings, run by the form;
    /// the grid's own commands follow.
    /// </summary>
    public class BidDataCommandsController_Elements : BidDataCommandsController
    {
        public BidDataCommandsController_Elements(UcBidData bidDataControl)
            : base(bidDataControl)
        {
        }

        public override void AddCommandsToCommandManager()
        {
            if (BidDataControl.FindForm() is FormInsertModifyOpenings form)
            {
                AddCommand(BIDGUIConstants.menuItemAgreeWithChanges4TreeView, form.buttonAgreeAndProceed_Click);
                AddCommand(BIDGUIConstants.menuItemUndoChanges4TreeView, form.buttonUndoAndProceed_Click);
                AddCommand(GlobalParametersOpenings.menuItemJoinOpenings, form.JoinOpenings_Click);
                AddCommand(GlobalParametersOpenings.menuItemUnjoinOpenings, form.UnjointOpenings_Click);
            }
            base.AddCommandsToCommandManager();
        }
    }
}
