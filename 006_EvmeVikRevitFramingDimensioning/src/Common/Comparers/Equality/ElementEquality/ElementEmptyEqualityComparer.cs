using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.Common.Comparers.Equality.ElementEquality
{
    /// <summary>
    /// Puts all elements in one group.
    /// </summary>
    public class ElementEmptyEqualityComparer : IEqualityComparer<Element>
    {
        public bool Equals(Element x, Element y) => true;

        public int GetHashCode(Element element) => 0;
    }
}
