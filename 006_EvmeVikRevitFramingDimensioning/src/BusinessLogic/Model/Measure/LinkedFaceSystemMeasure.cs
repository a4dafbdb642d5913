using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure
{
    /// <summary>
    /// The faces of an element of a linked model, placed by the link's transform and referred to
    /// through the link.
    /// </summary>
    public class LinkedFaceSystemMeasure : FaceSystemMeasure
    {
        private readonly LinkedElementData _linkedElement;

        public LinkedFaceSystemMeasure(LinkedElementData linkedElement, IEnumerable<FaceAndTransfom> faces, XYZ viewX, XYZ viewY)
            : base(Place(linkedElement, faces), viewX, viewY, false)
        {
            _linkedElement = linkedElement;
        }

        private static IEnumerable<FaceAndTransfom> Place(LinkedElementData linkedElement, IEnumerable<FaceAndTransfom> faces)
        {
            foreach (FaceAndTransfom face in faces)
                yield return new FaceAndTransfom(face.Face, linkedElement.Transform.Multiply(face.Transform));
        }

        protected override Reference ConvertReference(Reference reference) => _linkedElement.ConvertLinkedReferenceToModel(reference);
    }
}
