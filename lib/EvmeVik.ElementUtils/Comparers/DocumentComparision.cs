using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils.Comparers
{
    /// <summary>
    /// Documents are the same when they are one object, or have the same title and path (one
    /// model reached through different handles).
    /// </summary>
    public class DocumentComparision : IEqualityComparer<Document>
    {
        public bool Equals(Document x, Document y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x == null || y == null)
                return false;
            return x.Title == y.Title && x.PathName == y.PathName;
        }

        public int GetHashCode(Document obj)
        {
            return (obj?.Title ?? "").GetHashCode() ^ (obj?.PathName ?? "").GetHashCode();
        }
    }
}
