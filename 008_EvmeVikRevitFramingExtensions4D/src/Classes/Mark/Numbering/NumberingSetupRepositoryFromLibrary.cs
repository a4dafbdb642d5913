using System.IO;
using EvmeVik.Repository.Repositories.Implementations;
using EvmeVik.Utilities.AppDomainUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Mark.Numbering
{
    /// <summary>
    /// The numbering setups shipped in the tool's library (metric or imperial).
    /// </summary>
    public class NumberingSetupRepositoryFromLibrary : GenericRepository<NumberingSetupConfiguration>
    {
        public NumberingSetupRepositoryFromLibrary() : base(true)
        {
        }

        public override string GetPath()
        {
            return Path.Combine(ConfigAppDomain.GetComponentLibaryPathToMetricOrImperial(), "Numbering Setup Configurations");
        }
    }
}
