using EvmeVik.Common.Filtering.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.Common.Searching.Filters
{
    /// <summary>
    /// A named filter over any item.
    /// </summary>
    public interface IFilter : IFilter<object>
    {
        string Name { get; set; }

        string Guid { get; set; }

        void Reset();
    }
}
