// Stand-in for the Revit API: a connector of an MEP element (origin and coordinate system).
using System.Linq;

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

        public Element Owner { get; internal set; }

        /// <summary>Round when the owner has a diameter, else rectangular.</summary>
        public ConnectorProfileType Shape =>
            Owner?.get_Parameter(BuiltInParameter.RBS_CURVE_DIAMETER_PARAM) != null ? ConnectorProfileType.Round : ConnectorProfileType.Rectangular;

        public double Width => Owner?.get_Parameter(BuiltInParameter.RBS_CURVE_WIDTH_PARAM)?.AsDouble() ?? 0;

        public double Height => Owner?.get_Parameter(BuiltInParameter.RBS_CURVE_HEIGHT_PARAM)?.AsDouble() ?? 0;

        public double Radius => (Owner?.get_Parameter(BuiltInParameter.RBS_CURVE_DIAMETER_PARAM)?.AsDouble() ?? 0) / 2;

        /// <summary>The connectors of other curves and MEP family instances that meet this one at its origin.</summary>
        public ConnectorSet AllRefs => new ConnectorSet(Owner?.Document == null
            ? Enumerable.Empty<Connector>()
            : Owner.Document.Elements.OfType<MEPCurve>()
                .SelectMany(c => c.ConnectorManager.Connectors.Cast<Connector>())
                .Concat(Owner.Document.Elements.Where(MEPModel.HasConnectors)
                    .SelectMany(e => ((FamilyInstance)e).MEPModel.ConnectorManager.Connectors.Cast<Connector>()))
                .Where(c => c.Owner.Id != Owner.Id && c.Origin.IsAlmostEqualTo(Origin, 1e-6)));
    }
}
