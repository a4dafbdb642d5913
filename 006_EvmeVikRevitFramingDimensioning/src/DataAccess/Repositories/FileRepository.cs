using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvmeVik.CollectionExtensions;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Repository.Repositories.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories
{
    /// <summary>
    /// The names of the files with the extension in the folder the provider gives, read on each
    /// call; a missing folder has none.
    /// </summary>
    public class FileRepository : IGetRepositoryWithMaybe<string>
    {
        private readonly IProvider<string> _folderProvider;
        private readonly string _extension;

        public FileRepository(IProvider<string> folderProvider, string extension)
        {
            _folderProvider = folderProvider;
            _extension = extension;
        }

        public List<string> Get()
        {
            string folder = _folderProvider.Provide();
            if (folder == null || !Directory.Exists(folder))
                return new List<string>();
            return Directory.GetFiles(folder, "*" + _extension).Select(Path.GetFileNameWithoutExtension).OrderBy(n => n).ToList();
        }

        public Maybe<string> Get(string id) => Get().Contains(id) ? Maybe<string>.Some(id) : Maybe<string>.None();
    }
}
