// Stand-in for the Revit API: the base of ducts, pipes, cable trays and conduits.
namespace Autodesk.Revit.DB
{
    public class MEPCurve : Element
    {

        public ConnectorManager ConnectorManager => new ConnectorManager(this);
    }
}
