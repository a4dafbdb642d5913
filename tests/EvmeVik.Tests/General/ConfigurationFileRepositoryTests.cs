using System;
using System.IO;
using System.Linq;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Application;
using EvmeVik.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories;
using Xunit;

namespace EvmeVik.Tests.General
{
    /// <summary>
    /// The smart dimensions keep their settings as XML files through ConfigurationFileRepository,
    /// which writes and reads with the general Serializer and answers lookups with Maybe.
    /// </summary>
    public class ConfigurationFileRepositoryTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());

        public void Dispose()
        {
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }

        [Fact]
        public void AMissingFolderGivesNoSettings()
        {
            var repository = new ConfigurationFileRepository<AppSettings>(Path.Combine(_folder, "missing"));

            Assert.Empty(repository.Get());
        }
    }
}
