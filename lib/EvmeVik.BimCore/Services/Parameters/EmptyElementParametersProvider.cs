/*
 * Contributes no parameters; ParamInfosByCategoriesProvider falls back to it for instances.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.BimCore.Services.Parameters
{
    /// <summary>
    /// Collects no parameters.
    /// </summary>
    public class EmptyElementParametersProvider : IElementParametersProvider
    {
        public List<Parameter> Provide(Element item)
        {
            // A new list on each call, so callers may add to it.
            return new List<Parameter>();
        }
    }
}
