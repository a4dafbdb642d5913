// Stand-in for the Revit API: how a part maker divides its parts (the gap between the pieces and
// the division profile along the cuts).
namespace Autodesk.Revit.DB
{
    public class PartMakerMethodToDivideVolumes
    {
        public double DivisionGap { get; set; }

        public ElementId ProfileType { get; set; } = ElementId.InvalidElementId;
    }
}
