/*
 * Revit command that dimensions the elements the user picks in the active document, by passing a
 * picker on its UI document to the dimensioning start, which runs inside the licence check and
 * returns the command's result.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Common.ValueProviders.Implementations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Service;
using EvmeVik.Revit.FramingDimensioning.Common.Selectors;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingDimensioning.Plugin.Starts;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Commands
{
    /// <summary>
    /// Dimensions picked elements by the configuration chosen and keeps the group on them. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandDimensionSelectedElements : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Starts as Cancelled, so the command reports Cancelled whenever the licence check
            // does not run the delegate that overwrites it.
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = new DimensionElements(new ElementPicker(commandData.Application.ActiveUIDocument), true).Start(commandData.Application));
            return result;
        }
    }
}
