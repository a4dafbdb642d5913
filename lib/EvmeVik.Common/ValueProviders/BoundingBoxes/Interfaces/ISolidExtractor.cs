using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.Common.ValueProviders.BoundingBoxes.Interfaces
{
    /// <summary>
    /// Reads an element's solids with the given reader and gives them in the frame of transform.
    /// </summary>
    public interface ISolidExtractor
    {
        List<Solid> Get(Element element, Transform transform, Func<Element, List<Solid>> solidsReader);
    }
}
