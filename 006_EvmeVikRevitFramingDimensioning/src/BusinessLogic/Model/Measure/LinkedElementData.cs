/*
 * Carries an element together with the link instance it comes from, and converts the element's
 * geometry and references into host-model coordinates. The transform is the link's own transform,
 * or identity when no link is given, so every conversion leaves host elements unchanged. Null
 * inputs and transforms that throw return the input as it was.
 */
using System.Linq;
using EvmeVik.CollectionExtensions;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure
{
    public class LinkedElementData
    {
        public Element Element;
        public RevitLinkInstance RevitLinkInstance;
        public Transform Transform = Transform.Identity;

        public LinkedElementData(Element element, RevitLinkInstance revitLinkInstance)
        {
            Element = element;
            RevitLinkInstance = revitLinkInstance;
            if(revitLinkInstance != null)
                Transform = revitLinkInstance.GetTransform();
        }

        public XYZ TransformVecToCurrentModel(XYZ dir)
        {
            if (dir != null)
                return Transform.OfVector(dir);
            return dir;
        }

        public XYZ TransformPointToCurrentModel(XYZ point)
        {
            if (point != null)
                return Transform.OfPoint(point);
            return point;
        }

        public Line TransformLineToModel(Line locationLine)
        {
            if (locationLine != null)
            {
                try
                {
                    return locationLine.CreateTransformed(Transform) as Line;
                }
                catch
                {
                    
                }
            }
            return locationLine;
        }
        /// <summary>
        /// The curve keeps its kind, an arc stays an arc. Returns the input unchanged on null or
        /// when the transform fails.
        /// </summary>
        public Curve TransformCurveToModel(Curve locationLine)
        {
            try
            {
                if (locationLine != null)
                {
                    return locationLine.CreateTransformed(Transform);
                }
            }
            catch
            {
                
            }
            return locationLine;
        }
        /// <summary>
        /// Turns a reference to the linked element into one usable in the link instance's document
        /// by rebuilding its stable representation and parsing it back. A null reference, no link,
        /// or any exception along the way returns r.
        /// </summary>
        public Reference ConvertLinkedReferenceToModel(Reference r)
        {
            
            // http://adndevblog.typepad.com/aec/2015/06/handling-viewspecific-links.html
            try
            { 
                if (r != null && RevitLinkInstance != null)
                {
                    var reference = r.CreateLinkReference(RevitLinkInstance);
                    var doc = RevitLinkInstance.Document;
                    var refLinkStab = reference.ConvertToStableRepresentation(doc);
                    var linkUniqueId = RevitLinkInstance.UniqueId;
                    var linkedElementId = Element.Id.ToString();
                    var list = refLinkStab.Split(':').ToList();
                    var strings = list.ToArray();
                    // Takes the next-to-last part of the split representation. For example,
                    // "a:b:c:7:SURFACE" gives "7". With three or fewer parts, "0" is used instead.
                    var itemsCound = strings[strings.Length - 2];
                    const string surface = "SURFACE";
                    if (strings.Length <= 3)
                    {
                        itemsCound = "0";
                    }

                    // When any part contains INSTANCE and RVTLINK is found after the first
                    // position, every part after RVTLINK is rejoined with ':' and appended to
                    // "<link unique id>:0:RVTLINK:". The result is returned without reaching the
                    // default form.
                    if (list.Any(x=>x.Contains("INSTANCE")))
                    {
                        var skipIndex = list.ToList().FindIndex(x => x.Contains("RVTLINK"));
                        if (skipIndex > 0)
                        {
                            var path3D = list.Skip(skipIndex + 1).Aggregate((s, s1) => s + ":" + s1);
                            var testStab = linkUniqueId + ":0:RVTLINK:" + path3D;
                            return Reference.ParseFromStableRepresentation(doc, testStab);
                        }
                    }
                    // Default form: link unique id, 0, RVTLINK, the linked element id, the
                    // extracted itemsCound part, then SURFACE.
                    var test = linkUniqueId + ":0:RVTLINK:" + linkedElementId + ":" + itemsCound + ":" + surface;
                    
                    return Reference.ParseFromStableRepresentation(doc, test);
                }
            }
            catch
            {
            }

            return r;
        }
    }
}
