using System.Collections.Generic;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.Services.Comparers
{
    /// <summary>
    /// Host element pair comparer.
    /// </summary>
    public class HostElementPairComparer : IEqualityComparer<ElementPair>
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
                x.HostElement.Id == y.HostElement.Id &&
                x.HostElement.GUID == y.HostElement.GUID)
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
            return (pair.HostElement.GUID + pair.HostElement.Id.ToString()).GetHashCode();
        }
    }
}
