// Stand-in for the Revit API: a placed instance of a family symbol, possibly hosted.
using System.Collections.Generic;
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
                ? Document.Elements.OfType<Mechanical.Space>().FirstOrDefault(s => s.Extent != null
                    && new Outline(s.Extent.Min, s.Extent.Max).ContainsOtherOutline(new Outline(point.Point, point.Point), 0))
                : null;

        /// <summary>The family instance this one is nested in (a shared nested family), or null.</summary>
        public Element SuperComponent { get; internal set; }


        /// <summary>
        /// The instance's faces that play the role: front, back, left, right, bottom and top are
        /// the faces of its box turned against its facing, along it, against its hand, along it,
        /// down and up; other roles have none here.
        /// </summary>
        public IList<Reference> GetReferences(FamilyInstanceReferenceType referenceType)
        {
            XYZ side = null;
            switch (referenceType)
            {
                case FamilyInstanceReferenceType.Front: side = FacingOrientation.Negate(); break;
                case FamilyInstanceReferenceType.Back: side = FacingOrientation; break;
                case FamilyInstanceReferenceType.Left: side = HandOrientation.Negate(); break;
                case FamilyInstanceReferenceType.Right: side = HandOrientation; break;
                case FamilyInstanceReferenceType.Bottom: side = Placement.BasisZ.Negate(); break;
                case FamilyInstanceReferenceType.Top: side = Placement.BasisZ; break;
            }
            var references = new List<Reference>();
            PlanarFace face = side == null ? null : get_Geometry(new Options { ComputeReferences = true })?.OfType<Solid>()
                .SelectMany(s => s.Faces.OfType<PlanarFace>())
                .Where(f => f.FaceNormal.DotProduct(side) > 0.5)
                .OrderByDescending(f => f.FaceNormal.DotProduct(side))
                .FirstOrDefault();
            if (face?.Reference != null) references.Add(face.Reference);
            return references;
        }
    
        /// <summary>The MEP part of the instance: its connectors (see MEPModel).</summary>
        public MEPModel MEPModel => new MEPModel(this);
    }
}
