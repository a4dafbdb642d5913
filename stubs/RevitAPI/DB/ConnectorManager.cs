// Stand-in for the Revit API: the connectors of an MEP element. A curve (duct, pipe, tray) has one
// at each end of its location line, 0 at the start and 1 at the end, Z pointing out of the curve,
// X up across its Height and Y across its Width (as the openings' sizing reads them).
// An MEP family instance has its two as MEPModel says.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ConnectorManager
    {
        private readonly Element _owner;

        internal ConnectorManager(Element owner)
        {
            _owner = owner;
        }

        public Element Owner => _owner;

        public ConnectorSet Connectors => new ConnectorSet(Build());

        private IEnumerable<Connector> Build()
        {
            if (_owner is FamilyInstance instance)
                return BuildForInstance(instance);
            if (!(_owner.Location is LocationCurve location) || !(location.Curve is Line line) || !line.IsBound)
                return Enumerable.Empty<Connector>();
            XYZ along = line.Direction;
            XYZ side = System.Math.Abs(along.Z) > 0.999 ? XYZ.BasisX : XYZ.BasisZ.CrossProduct(along).Normalize();
            XYZ up = along.CrossProduct(side);
            Connector At(int id, XYZ origin, XYZ outward)
            {
                Transform system = Transform.Identity;
                system.BasisZ = outward;
                system.BasisX = up;
                system.BasisY = outward.CrossProduct(up);
                system.Origin = origin;
                return new Connector(id, system) { Owner = _owner };
            }
            return new[] { At(0, line.GetEndPoint(0), along.Negate()), At(1, line.GetEndPoint(1), along) };
        }

        /// <summary>The two connectors of an MEP family instance, at the ends of its width along the hand.</summary>
        private IEnumerable<Connector> BuildForInstance(FamilyInstance instance)
        {
            if (!MEPModel.HasConnectors(instance))
                return Enumerable.Empty<Connector>();
            Transform placement = instance.GetTransform();
            XYZ hand = placement.BasisX;
            double half = (instance.Symbol?.Size?.X ?? 0) / 2;
            Connector At(int id, XYZ outward)
            {
                Transform system = Transform.Identity;
                system.BasisZ = outward;
                system.BasisX = placement.BasisZ;
                system.BasisY = outward.CrossProduct(placement.BasisZ);
                system.Origin = placement.Origin + outward * half;
                return new Connector(id, system) { Owner = _owner };
            }
            return new[] { At(0, hand.Negate()), At(1, hand) };
        }
    }
}
