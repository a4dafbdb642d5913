/*
 * IRepository combines the imported lookup interfaces with ISaveRepository's Save and a Delete
 * that takes an untyped id.
 */
using EvmeVik.Repository.Repositories.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.DataRepositories
{
    public interface IRepository<T> : IGetRepositoryWithMaybe<T>, IGetRepositoryWithId<T>, ISaveRepository<T>
    {
        void Delete(object id);
    }

    public interface ISaveRepository<T>
    {
        void Save(T item);
    }
}
