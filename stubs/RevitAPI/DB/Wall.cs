// Stand-in for the Revit API: a wall along its location line.
namespace Autodesk.Revit.DB
{
    public class Wall : HostObject
    {
        public WallType WallType => Document?.GetElement(TypeId) as WallType;

        /// <summary>Curtain grids are not modelled: no wall here has one.</summary>
        public CurtainGrid CurtainGrid => null;

        /// <summary>The exterior side: horizontal and to the left of the location line's direction.</summary>
        public XYZ Orientation
        {
            get
            {
                if (!(Location is LocationCurve location)) return null;
                XYZ direction = location.Curve.GetEndPoint(1) - location.Curve.GetEndPoint(0);
                return XYZ.BasisZ.CrossProduct(new XYZ(direction.X, direction.Y, 0)).Normalize();
            }
        }
    }
}
