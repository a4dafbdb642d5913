/*
 * Revit external command that runs a fresh Core with the action "CommandDeleteAllOpenings" and
 * returns Core's Result; Manual transaction mode leaves any transaction handling to the code it
 * calls.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace EvmeVik.Revit.CutOpeningPro.Commands
{
    [Transaction(TransactionMode.Manual)]
    public class CommandDeleteAllOpenings : IExternalCommand, IExternalCommandAvailability
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Core core = new Core();
            core.uiApp = commandData.Application;
            core.message = message;
            core.elements = elements;

            core.action = "CommandDeleteAllOpenings";
            core.actionParam = string.Empty;
            core.Start();
            // The message is copied back explicitly, because assigning core.message only copied
            // the string reference, so Core's later changes would not otherwise reach the caller.
            message = core.message;
            return core.Result;
        }

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }
}
