using System.Collections.Generic;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.Services.Comparers
{
    /// <summary>
    /// Cutting element pair comparer.
    /// </summary>
    public class CuttingElementPairComparer : IEqualityComparer<ElementPair>
    {
        /// <summary>
        /// Equalses the specified x.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        public bool Equals(ElementPair x, ElementPair y)
        {
            if (x != null &&
                y != null &&
                x.CuttingElement.Id == y.CuttingElement.Id &&
                x.CuttingElement.GUID == y.CuttingElement.GUID)
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <param name="pair">The pair.</param>
        public int GetHashCode(ElementPair pair)
        {
            return (pair.CuttingElement.GUID + pair.CuttingElement.Id.ToString()).GetHashCode();
        }
    }
}
