using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.Common.Comparers.Equality.ElementEquality
{
    /// <summary>
    /// How elements are grouped: their comparer, or, for groupings that depend on the view, how
    /// to make it for a view.
    /// </summary>
    public class ElementComparerModel
    {
        public IEqualityComparer<Element> ElementComparer { get; set; }

        public Func<View, IEqualityComparer<Element>> ElementComparerByView { get; set; }
    }
}
