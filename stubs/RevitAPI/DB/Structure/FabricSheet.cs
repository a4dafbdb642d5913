// Stand-in for the Revit API: a fabric reinforcement sheet in its host.
namespace Autodesk.Revit.DB.Structure
{
    public class FabricSheet : Element
    {
        public ElementId HostId => OwnerId;
    }
}
