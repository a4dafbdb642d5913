// Stand-in for the Revit API: a connector of an MEP element (origin and coordinate system).
namespace Autodesk.Revit.DB
{
    public class Connector
    {
        internal Connector(int id, Transform coordinateSystem)
        {
            Id = id;
            CoordinateSystem = coordinateSystem;
        }

        public int Id { get; }

        /// <summary>Z points out of the element along the flow.</summary>
        public Transform CoordinateSystem { get; }

        public XYZ Origin => CoordinateSystem.Origin;

        public ConnectorProfileType Shape { get; internal set; }
    }
}
