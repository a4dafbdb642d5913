/*
 * Builds a face measure for an element in a linked model. Faces come from the provider applied to
 * the linked element, and they replace the base's FacesMeasure with a LinkedFaceSystemMeasure that
 * uses the base's UpDirection as its vertical axis. Initialize then runs.
 */
using System.Collections.Generic;
using EvmeVik.Geometry;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Helpers;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure
{
    public class LinkedElementWithFaceMeasure: ElementWithFaceMeasure
    {
        public LinkedElementWithFaceMeasure(ElementOrLinkedElement instance, 
            System.Func<Element, ICollection<FaceAndTransfom>> facesProvider, 
            XYZ viewX, XYZ viewY) : base(instance, facesProvider, viewX, viewY, false)
        {
            
            var facesAndTransforms = facesProvider.Invoke(instance.LinkedInstance.Element);
            if (instance == null)
                throw new System.ArgumentNullException("instance", "FamilyInstance cannot be null");
            FacesMeasure = new LinkedFaceSystemMeasure(instance.LinkedInstance, facesAndTransforms, viewX, UpDirection);
            Initialize();
        }
    }
}
