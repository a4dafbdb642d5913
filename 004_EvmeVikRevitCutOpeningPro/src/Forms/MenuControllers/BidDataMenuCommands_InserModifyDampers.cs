using EvmeVik.Revit.CutOpeningPro.Forms.DamperUI;
using EvmeVik.Revit.Extentions.BIDGUI.CommandsController;

namespace EvmeVik.Revit.CutOpeningPro.Forms.MenuControllers
{
    /// <summary>
    /// The fire dampers grid's commands: insert/update on the selected rows, run by the form;
    /// the grid's own commands follow.
    /// </summary>
    public class BidDataMenuCommands_InserModifyDampers : BidDataCommandsController
    {
        private readonly FormInsertModifyDampers _form;

        public BidDataMenuCommands_InserModifyDampers(FormInsertModifyDampers form)
            : base(form.bidData)
        {
            _form = form;
        }

        public override void AddCommandsToCommandManager()
        {
            AddCommand(GlobalParametersOpenings.menuItemInsertUpdate, _form.buttonAgreeAndProceed_Click);
            base.AddCommandsToCommandManager();
        }
    }
}
