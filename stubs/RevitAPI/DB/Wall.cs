// Stand-in for the Revit API: a wall along its location line.
namespace Autodesk.Revit.DB
{
    public class Wall : HostObject
    {
        public WallType WallType => Document?.GetElement(TypeId) as WallType;

        /// <summary>Curtain grids are not modelled: no wall here has one.</summary>
        public CurtainGrid CurtainGrid => null;
    }
}
