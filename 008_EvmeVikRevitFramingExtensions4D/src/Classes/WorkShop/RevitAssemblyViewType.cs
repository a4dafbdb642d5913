using System.ComponentModel;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// The kinds of view a workshop (assembly) configuration creates: the Revit assembly views
    /// (elevations, detail sections, plan details, 3D, schedules, sheet) and a legend. The
    /// description is the default view name.
    /// </summary>
    public enum RevitAssemblyViewType
    {
        [Description("Invalid")]
        Invalid,
        [Description("Elevation Top")]
        ElevationTop,
        [Description("Elevation Bottom")]
        ElevationBottom,
        [Description("Elevation Left")]
        ElevationLeft,
        [Description("Elevation Right")]
        ElevationRight,
        [Description("Elevation Front")]
        ElevationFront,
        [Description("Elevation Back")]
        ElevationBack,
        [Description("Detail Section A")]
        DetailSectionA,
        [Description("Detail Section B")]
        DetailSectionB,
        [Description("Plan Detail")]
        PlanDetail,
        [Description("Plan Detail Up")]
        PlanDetailUp,
        [Description("3D Ortho")]
        TreeDOrtho,
        [Description("Part List")]
        SchedulePartList,
        [Description("Material Takeoff")]
        ScheduleMaterialakeoff,
        [Description("Single Category Schedule")]
        SingleCategorySchedule,
        [Description("Sheet")]
        Sheet,
        [Description("Legend")]
        Legend,
    }
}
