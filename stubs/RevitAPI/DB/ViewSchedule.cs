// Stand-in for the Revit API: a schedule view and its definition.
namespace Autodesk.Revit.DB
{
    public class ViewSchedule : View
    {
        public ScheduleDefinition Definition { get; } = new ScheduleDefinition();
    }
}
