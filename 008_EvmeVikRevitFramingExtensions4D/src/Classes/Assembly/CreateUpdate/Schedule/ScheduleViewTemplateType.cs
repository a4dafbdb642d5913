namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate.Schedule
{
    /// <summary>
    /// What an assembly schedule is made from: an existing schedule copied as an instance, or a
    /// schedule view template applied to a new schedule.
    /// </summary>
    public enum ScheduleViewTemplateType
    {
        ScheduleInstance,
        ScheduleViewTemplate,
    }
}
