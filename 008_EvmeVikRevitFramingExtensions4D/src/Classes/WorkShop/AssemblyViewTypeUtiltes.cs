using EvmeVik.Revit.Extentions.Common.Enums;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// Groups of RevitAssemblyViewType: section views (elevations, detail sections, plan details),
    /// schedules, and the detail kinds created through AssemblyViewUtils.CreateDetailSection.
    /// </summary>
    public static class AssemblyViewTypeUtiltes
    {
        /// <summary>
        /// The default view name of the type (its description).
        /// </summary>
        public static string GetDescription(this RevitAssemblyViewType type)
        {
            return EnumHelper.GetDescription(type);
        }

        public static bool IsSectionView(this RevitAssemblyViewType type)
        {
            switch (type)
            {
                case RevitAssemblyViewType.ElevationTop:
                case RevitAssemblyViewType.ElevationBottom:
                case RevitAssemblyViewType.ElevationLeft:
                case RevitAssemblyViewType.ElevationRight:
                case RevitAssemblyViewType.ElevationFront:
                case RevitAssemblyViewType.ElevationBack:
                case RevitAssemblyViewType.DetailSectionA:
                case RevitAssemblyViewType.DetailSectionB:
                case RevitAssemblyViewType.PlanDetail:
                case RevitAssemblyViewType.PlanDetailUp:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsSchedule(this RevitAssemblyViewType type)
        {
            return type == RevitAssemblyViewType.SchedulePartList
                || type == RevitAssemblyViewType.ScheduleMaterialakeoff
                || type == RevitAssemblyViewType.SingleCategorySchedule;
        }

        public static bool IsDetailSectionA(this RevitAssemblyViewType type)
        {
            return type == RevitAssemblyViewType.DetailSectionA;
        }

        public static bool IsDetailSectionB(this RevitAssemblyViewType type)
        {
            return type == RevitAssemblyViewType.DetailSectionB;
        }

        /// <summary>
        /// Both plan details (looking down and up) are Revit's horizontal detail.
        /// </summary>
        public static bool IsPlanDetail(this RevitAssemblyViewType type)
        {
            return type == RevitAssemblyViewType.PlanDetail || type == RevitAssemblyViewType.PlanDetailUp;
        }
    }
}
