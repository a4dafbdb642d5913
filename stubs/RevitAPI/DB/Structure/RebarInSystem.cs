// Stand-in for the Revit API: a rebar of an area or path reinforcement system.
namespace Autodesk.Revit.DB.Structure
{
    public class RebarInSystem : Element
    {
        public XYZ Normal { get; internal set; } = XYZ.BasisZ;

        /// <summary>The area or path reinforcement the bar belongs to: its owner (owner="id" in model files).</summary>
        public ElementId SystemId => OwnerId;
    }
}
