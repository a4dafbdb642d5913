using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Geometry.ReferencePlanesUtilities
{
    /// <summary>
    /// References and reference lines of family instances.
    /// </summary>
    public static class ReferencePlaneUtils
    {
        /// <summary>
        /// The instance's first reference of the role (front, back, left ...); null when it has none.
        /// </summary>
        public static Reference GetReferenceFromInstanceByType(FamilyInstance instance, FamilyInstanceReferenceType referenceType)
        {
            return instance?.GetReferences(referenceType).FirstOrDefault();
        }

        /// <summary>
        /// The lines of the element's geometry read with the options, each with the transform
        /// that brings it into model coordinates (the identity: the lines are read in place).
        /// </summary>
        public static List<Tuple<Transform, Line>> GetLinesFromElementGeometry(this Element element, Options options)
        {
            var lines = new List<Tuple<Transform, Line>>();
            GeometryElement geometry = element?.get_Geometry(options);
            if (geometry == null)
                return lines;
            lines.AddRange(geometry.OfType<Line>().Select(line => Tuple.Create(Transform.Identity, line)));
            return lines;
        }
    }
}
