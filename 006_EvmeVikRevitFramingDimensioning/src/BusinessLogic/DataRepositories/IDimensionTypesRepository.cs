using EvmeVik.Common.Model;
using EvmeVik.Repository.Repositories.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.DataRepositories
{
    /// <summary>
    /// Types of the document (dimension or tag types) offered by name and looked up by id.
    /// </summary>
    public interface IDimensionTypesRepository : IGetRepositoryWithMaybe<DisplayModel>
    {
    }
}
