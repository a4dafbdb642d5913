/*
 * Bundles one element to be measured with the face provider and view axes used to measure it, and
 * resolves the Revit link instance when the element lives in a linked document. The second
 * constructor takes nested element data, delegates to the first with the top-most parent element,
 * and then keeps the nested list.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Geometry;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Helpers
{
    public class ElementMeasureFactoryHelper
    {
        public Element Instance { get; private set; }
        
        public LinkedElementData LinkedInstance { get; private set; }

        public Func<Element, ICollection<FaceAndTransfom>> FacesProvider { get; private set; }

        public XYZ ViewX { get; private set; }
        public XYZ ViewY { get; private set; }

        /// <summary>
        /// Kept next to Instance and LinkedInstance, so callers can reach the transform and
        /// reference helpers of the wrapped element.
        /// </summary>
        public ElementOrLinkedElement ElementOrLinkedElement;

        public List<ElementOrLinkedElement> NestedElements;

        public ElementMeasureFactoryHelper(
            ElementOrLinkedElement instance, 
            Func<Element, ICollection<FaceAndTransfom>> facesProvider,
            XYZ viewX,
            XYZ viewY,
            Document curDocument)
        {
            ElementOrLinkedElement = instance;
            Instance = instance.Instance;
            FacesProvider = facesProvider;
            ViewX = viewX;
            ViewY = viewY;
            // The link is found by matching the link document's path name to the element's
            // document path. A link whose document is not loaded gives null through the
            // null-conditional and never matches.
            if (instance.Instance.IsElementLinked(curDocument))
            {
                RevitLinkInstance linkInstance = curDocument.GetLinkedDocumentsInstances().Cast<RevitLinkInstance>()
                    .FirstOrDefault(x => x.GetLinkDocument()?.PathName == instance.Instance.Document.PathName);
            
                LinkedInstance =  new LinkedElementData(instance.Instance, linkInstance);
            }
        }

        public ElementMeasureFactoryHelper(
            SystemMeasurementInfoFactoryByConfiguration.NestedElementData nested,
            Func<Element, ICollection<FaceAndTransfom>> facesProvider,
            XYZ viewX,
            XYZ viewY,
            Document curDocument)
        : this(nested?.MostParentElement, facesProvider, viewX, viewY, curDocument)
        {
            // Set only by this constructor; the first constructor leaves it null.
            NestedElements = nested?.NestedElements;
        }
    }
}
