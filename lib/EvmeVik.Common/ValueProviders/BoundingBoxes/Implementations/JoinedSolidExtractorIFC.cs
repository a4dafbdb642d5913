using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.BoundingBoxes.Interfaces;

namespace EvmeVik.Common.ValueProviders.BoundingBoxes.Implementations
{
    /// <summary>
    /// The solids of an imported (IFC) element, all of them together, moved by the transform;
    /// empty solids are left out.
    /// </summary>
    public class JoinedSolidExtractorIFC : ISolidExtractor
    {
        public List<Solid> Get(Element element, Transform transform, Func<Element, List<Solid>> solidsReader)
        {
            List<Solid> solids = (solidsReader(element) ?? new List<Solid>()).Where(s => s != null && s.Faces.Size > 0).ToList();
            if (transform == null || transform.IsIdentity)
            {
                return solids;
            }
            return solids.Select(s => SolidUtils.CreateTransformed(s, transform)).ToList();
        }
    }
}
