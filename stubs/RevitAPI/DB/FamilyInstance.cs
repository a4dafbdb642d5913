// Stand-in for the Revit API: a placed instance of a family symbol, possibly hosted.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FamilyInstance : Instance
    {
        public FamilySymbol Symbol => Document?.GetElement(TypeId) as FamilySymbol;

        public Element Host => Document?.GetElement(OwnerId) is View ? null : Document?.GetElement(OwnerId);

        /// <summary>The face of the host the instance was placed on, when it was placed on a face.</summary>
        public Reference HostFace { get; internal set; }

        public XYZ HandOrientation => Placement.BasisX;

        public XYZ FacingOrientation => Placement.BasisY;

        private bool FacingFlipped { get; set; }

        /// <summary>The stand-in's references carry no role in the family: all are NotAReference.</summary>
        public FamilyInstanceReferenceType GetReferenceType(Reference reference) => FamilyInstanceReferenceType.NotAReference;

        public string GetReferenceName(Reference reference) => "";

        public bool flipFacing()
        {
            Placement.BasisY = Placement.BasisY.Negate();
            FacingFlipped = !FacingFlipped;
            return true;
        }

        /// <summary>The space whose extent holds the instance's location point, if any.</summary>
        public Mechanical.Space Space =>
            Location is LocationPoint point && Document != null
                ? Document.Elements.OfType<Mechanical.Space>().FirstOrDefault(s => s.Extent != null && IsInside(s.Extent, point.Point))
                : null;

        private static bool IsInside(BoundingBoxXYZ box, XYZ p) =>
            p.X >= box.Min.X && p.X <= box.Max.X && p.Y >= box.Min.Y && p.Y <= box.Max.Y && p.Z >= box.Min.Z && p.Z <= box.Max.Z;

        /// <summary>The family instance this one is nested in (a shared nested family), or null.</summary>
        public Element SuperComponent { get; internal set; }
    }
}
