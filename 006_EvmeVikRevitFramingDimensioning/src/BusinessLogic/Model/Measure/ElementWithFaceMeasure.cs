/*
 * Gathers an element's planar faces that a dimension can refer to and sorts them into references
 * across the view's right and up directions. The constructor gives the element to the faces
 * provider and wraps the result in a FaceSystemMeasure. Initialize then reads both reference lists
 * from it.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Helpers;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure
{
    /// <summary>
    /// An element measured by its faces: across the view's right direction (its width in the view)
    /// and across its up direction (its height).
    /// </summary>
    public class ElementWithFaceMeasure : ElementMeasure
    {
        public ElementWithFaceMeasure(ElementOrLinkedElement instance, Func<Element, ICollection<FaceAndTransfom>> facesProvider,
            XYZ viewX, XYZ viewY, bool initialize) : base(instance, viewX, viewY)
        {
            // With initialize false, FacesMeasure and both reference lists stay null until a
            // derived type sets FacesMeasure and calls Initialize itself.
            if (initialize)
            {
                FacesMeasure = new FaceSystemMeasure(facesProvider(instance.Instance), viewX, viewY, false);
                Initialize();
            }
        }

        public FaceSystemMeasure FacesMeasure { get; protected set; }

        public List<Tuple<double, Reference>> HorizontalReferences { get; private set; }

        public List<Tuple<double, Reference>> VerticalReferences { get; private set; }

        protected void Initialize()
        {
            HorizontalReferences = FacesMeasure.GetReferences(RightDirection);
            VerticalReferences = FacesMeasure.GetReferences(UpDirection);
        }
    }
}
