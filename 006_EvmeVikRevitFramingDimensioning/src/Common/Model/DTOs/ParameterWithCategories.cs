using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.Common.Model.DTOs
{
    /// <summary>
    /// A parameter and the categories whose elements have it; IsInstance tells an instance
    /// parameter from a type one.
    /// </summary>
    public class ParameterWithCategories
    {
        public ParameterWithCategories(HashSet<int> categories, Parameter parameter, bool isInstance)
        {
            Categories = categories;
            Parameter = parameter;
            IsInstance = isInstance;
        }

        public HashSet<int> Categories { get; }

        public Parameter Parameter { get; }

        public bool IsInstance { get; }
    }
}
