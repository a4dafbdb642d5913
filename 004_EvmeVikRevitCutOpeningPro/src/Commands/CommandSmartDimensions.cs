/*
 * Revit external command that forwards to Core with the action "commandSmartDimensions": the Revit
 * inputs and the action are set first, Start runs, and Core's message and Result are handed back
 * to Revit.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace EvmeVik.Revit.CutOpeningPro.Commands
{
    [Transaction(TransactionMode.Manual)]
    public class CommandSmartDimensions : IExternalCommand, IExternalCommandAvailability
    {

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Core core = new Core();
            core.uiApp = commandData.Application;
            core.message = message;
            core.elements = elements;

            core.action = "commandSmartDimensions";
            core.actionParam = string.Empty;
            core.Start();
            message = core.message;
            return core.Result;
        }

        /// <summary>
        /// Availability does not depend on the document or the selection; the command is always
        /// enabled.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }
}
