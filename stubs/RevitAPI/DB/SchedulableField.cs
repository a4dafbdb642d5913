// Stand-in for the Revit API: a parameter a schedule can list.
namespace Autodesk.Revit.DB
{
    public class SchedulableField
    {
        public SchedulableField(ElementId parameterId)
        {
            ParameterId = parameterId;
        }

        public ElementId ParameterId { get; }
    }
}
