/*
 * Starts a Core for the fire damper command. Revit's application, message and elements go in,
 * Start runs, and Core's message and result come back out.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace EvmeVik.Revit.CutOpeningPro.Commands
{
    /// <summary>
    /// Manual mode: Revit opens no transaction for this command, so any model change needs one
    /// opened by the code that runs.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandInsertUpdateFireDampers : IExternalCommand, IExternalCommandAvailability
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Core core = new Core();
            core.uiApp = commandData.Application;
            core.message = message;
            core.elements = elements;

            core.action = "commandInsertUpdateFireDampers";
            core.actionParam = string.Empty;
            core.Start();
            message = core.message;
            return core.Result;
        }

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }
}
