// Stand-in for the Revit API: a parameter a schedule can list.
namespace Autodesk.Revit.DB
{
    public class SchedulableField
    {
        internal SchedulableField(ElementId parameterId)
        {
            ParameterId = parameterId;
        }

        public ElementId ParameterId { get; }
    }
}
