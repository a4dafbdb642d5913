using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Utils
{
    /// <summary>
    /// Assembly views the framing tools make beyond Revit's standard assembly views.
    /// </summary>
    public static class FrameAssemblyUtilities
    {
        /// <summary>
        /// A schedule of the assembly's framing members, made with the item's (schedule) template
        /// when it names one.
        /// </summary>
        public static ViewSchedule CreateSingleSchedule(Document doc, ElementId assId, AssemblyViewConfigItem config)
        {
            var template = config.ViewTemplate?.GetViewTemplate(doc) as ViewSchedule;
            return AssemblyViewUtils.CreateSingleCategorySchedule(doc, assId, new ElementId(BuiltInCategory.OST_StructuralFraming),
                template?.Id ?? ElementId.InvalidElementId, template != null);
        }
    }
}
