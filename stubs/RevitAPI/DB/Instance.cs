// Stand-in for the Revit API: an element placed with a transform (family and link instances).
namespace Autodesk.Revit.DB
{
    public class Instance : Element
    {
        /// <summary>Placement: origin at the location point, X along the hand, Y along the facing.</summary>
        internal Transform Placement { get; set; } = Transform.Identity;

        public Transform GetTransform()
        {
            Transform transform = Transform.Identity;
            transform.BasisX = Placement.BasisX;
            transform.BasisY = Placement.BasisY;
            transform.BasisZ = Placement.BasisZ;
            transform.Origin = Location is LocationPoint point ? point.Point : Placement.Origin;
            return transform;
        }
    }
}
