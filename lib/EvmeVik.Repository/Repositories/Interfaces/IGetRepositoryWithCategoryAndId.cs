/*
 * Joins the category-based lookups and the lookup by id.
 */
namespace EvmeVik.Repository.Repositories.Interfaces
{
    public interface IGetRepositoryWithCategoryAndId<T> : IGetRepositoryWithCategory<T>, IGetRepositoryWithId<T>
    {
    }
}
