/*
 * Reads an element's parameters through GetOrderedParameters into a new list.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.BimCore.Services.Parameters
{
    /// <summary>
    /// Collects the element's own (instance) parameters.
    /// </summary>
    public class ElementInstanceParametersProvider : IElementParametersProvider
    {
        public List<Parameter> Provide(Element item)
        {
            // A null element gives an empty list, never null.
            return item?.GetOrderedParameters().ToList() ?? new List<Parameter>();
        }
    }
}
