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
    /// Dimensions the elements of the active view by the configuration chosen. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandDimensionElementsInView : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() => result = new DimensionElements(new ElementsSelectorFromView(new QuickProvider<View>(commandData.Application.ActiveUIDocument.ActiveView)), false).Start(commandData.Application));
            return result;
        }
    }
}
