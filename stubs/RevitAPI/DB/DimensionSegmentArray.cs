// Stand-in for the Revit API: the segments of a dimension.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Only the dimension fills this list, through the internal Append, and it is indexed from 0.
    /// </summary>
    public class DimensionSegmentArray : IEnumerable
    {
        private readonly List<DimensionSegment> _segments = new List<DimensionSegment>();

        public int Size => _segments.Count;

        internal void Append(DimensionSegment segment) => _segments.Add(segment);

        public DimensionSegment get_Item(int index) => _segments[index];

        public IEnumerator GetEnumerator() => _segments.GetEnumerator();
    }
}
