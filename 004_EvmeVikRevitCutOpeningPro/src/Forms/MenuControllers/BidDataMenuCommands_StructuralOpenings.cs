using EvmeVik.Revit.CutOpeningPro.Forms.StructuralOpenings;
using EvmeVik.Revit.Extentions.BIDGUI.CommandsController;

namespace EvmeVik.Revit.CutOpeningPro.Forms.MenuControllers
{
    /// <summary>
    /// The structural openings grid's commands: insert/update, recheck changes, join and unjoin,
    /// each run by the form; the grid's own commands follow.
    /// </summary>
    public class BidDataMenuCommands_StructuralOpenings : BidDataCommandsController
    {
        private readonly FormStructuralOpenings _form;

        public BidDataMenuCommands_StructuralOpenings(FormStructuralOpenings form)
            : base(form.bidData)
        {
            _form = form;
        }

        public override void AddCommandsToCommandManager()
        {
            AddCommand(GlobalParametersOpenings.menuItemInsertUpdate, _form.buttonProceed_Click);
            AddCommand(GlobalParametersOpenings.menuItemRecheckChanges, _form.buttonRecheck_Click);
            AddCommand(GlobalParametersOpenings.menuItemJoinOpenings, _form.JoinOpenings_Click);
            AddCommand(GlobalParametersOpenings.menuItemUnjoinOpenings, _form.UnjointOpenings_Click);
            base.AddCommandsToCommandManager();
        }
    }
}
