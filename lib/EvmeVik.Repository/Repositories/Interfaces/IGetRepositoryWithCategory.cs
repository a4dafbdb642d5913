using System.Collections.Generic;

namespace EvmeVik.Repository.Repositories.Interfaces
{
    /// <summary>
    /// Gives all items, or the items that apply to one Revit category id.
    /// </summary>
    public interface IGetRepositoryWithCategory<T>
    {
        List<T> Get();

        List<T> GetForCatagory(int categoryId);
    }
}
