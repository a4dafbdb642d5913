namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate.Schedule
{
    public static class ScheduleTemplateSetterFactory
    {
        /// <summary>
        /// When true, the other tools may make schedules from schedule view templates; otherwise
        /// schedules are always copied from schedule instances.
        /// </summary>
        public static bool UseScheduleViewTemplatesForOtherTools { get; set; }
    }
}
