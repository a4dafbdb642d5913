using Autodesk.Revit.DB;

namespace EvmeVik.Common.Filtering.Interfaces
{
    /// <summary>
    /// Gives the filter the elements of a rule must pass.
    /// </summary>
    public interface IFilterProvider
    {
        IFilter<Element> Provide();
    }
}
