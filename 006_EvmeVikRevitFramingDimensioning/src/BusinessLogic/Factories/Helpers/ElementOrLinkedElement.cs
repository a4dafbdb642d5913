/*
 * Wraps an element that may come from a linked model and converts its points, vectors, references
 * and identity into host-document terms. The constructor resolves the link instance once. Every
 * other method checks whether LinkedInstance was set: if so it applies the link transform or
 * converter, and otherwise it returns the input unchanged.
 */
using System;
using System.Linq;

using Autodesk.Revit.DB;

using EvmeVik.Geometry;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Helpers
{
    public class ElementOrLinkedElement
    {
        /// <summary>
        /// Element (Host document)
        /// </summary>
        public Element Instance { get; private set; }
        
        /// <summary>
        /// Data if element comes from link
        /// </summary>
        public LinkedElementData LinkedInstance { get; private set; }

        public ElementOrLinkedElement(Element instance, Document curDocument)
        {
            Instance = instance;
            // LinkedInstance stays null for host elements, and every method below uses that null
            // as the "not linked" signal.
            if (instance.IsElementLinked(curDocument))
            {
                RevitLinkInstance linkInstance = curDocument.GetLinkedDocumentsInstances().Cast<RevitLinkInstance>()
                    .FirstOrDefault(x => x.GetLinkDocument()?.PathName == instance.Document.PathName);
            
                LinkedInstance =  new LinkedElementData(instance, linkInstance);
            }
        }

        /// <summary>
        /// Host elements get the identity transform, so callers can apply the result without
        /// checking whether the element is linked.
        /// </summary>
        public Transform GetLinkedTransform()
        {
            var linkedTransform = Transform.Identity;
            
            if (LinkedInstance != null)
            {
                linkedTransform =  LinkedInstance.Transform;
            }

            return linkedTransform;
        }

        /// <summary>
        /// A null point, or any exception thrown during the transform, returns the point as given,
        /// untransformed.
        /// </summary>
        public XYZ TransformPointFromLinkedIfNeeded(XYZ point)
        {
            try
            {
                if (point != null && LinkedInstance!= null)
                {
                    return LinkedInstance.Transform.OfPoint(point);
                }
            }
            catch
            {
            }

            return point;
        }

        /// <summary>
        /// Same rule as for points, but it uses OfVector, so only rotation applies and the link's
        /// translation is ignored.
        /// </summary>
        public XYZ TransformVectorFromLinkedIfNeeded(XYZ vec)
        {
            try
            {
                if (vec != null && LinkedInstance!= null)
                {
                    return LinkedInstance.Transform.OfVector(vec);
                }
            }
            catch
            {
            }

            return vec;
        }

        /// <summary>
        /// Returns identity for host elements; for linked ones it returns the link's converter, so
        /// callers can map references without branching.
        /// </summary>
        public Func<Reference, Reference> GetReferenceConverter()
        {
            Func<Reference, Reference> convertingFunc = r => r;
            if (LinkedInstance != null)
            {
                convertingFunc = LinkedInstance.ConvertLinkedReferenceToModel;
            }

            return convertingFunc;
        }

        /// <summary>
        /// Linked elements carry the link document's path next to the integer id; host elements
        /// carry the id alone.
        /// </summary>
        public ElementInDocument GetElementAndDocument()
        {
            if (LinkedInstance != null)
            {
                return new ElementInDocument(Instance.Id.IntegerValue, LinkedInstance.RevitLinkInstance.GetLinkDocument().PathName);
            }

            return new ElementInDocument(Instance.Id.IntegerValue);
        }
    }
}
