/*
 * Filter that accepts every item; Reset has no state to clear, and Name and Guid are plain
 * settable properties.
 */
namespace EvmeVik.Revit.FramingDimensioning.Common.Searching.Filters
{
    public class EmptyFilter:IFilter
    {
        public string Name { get; set; }
        public string Guid { get; set; }

        public bool Belongs(object item)
        {
            return true;
        }

        public void Reset()
        {
        }
    }
}
