using System.Collections.Generic;
using System.Linq;
using EvmeVik.Common.Model;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions.SmartDimensionsIntegration
{
    /// <summary>
    /// The smart dimension configurations a smart assemblies setup can dimension its views with.
    /// </summary>
    public static class SmartDimensionsInSmartAssembliesConfigurationRepository
    {
        /// <summary>
        /// The stored smart dimension configurations by name, after the "none" choice (Id "-1",
        /// no value).
        /// </summary>
        public static List<DisplayModel<ConfigurationNameAndGuid>> LoadAvailableConfigurations()
        {
            var configurations = new ConfigurationFileRepository<MeasureConfiguration>(SmartDimensionConfigurationRepository.GetPath()).Get()
                .Select(x => new DisplayModel<ConfigurationNameAndGuid>(x.ID.ToString(), x.Name, new ConfigurationNameAndGuid(x.ID.ToString(), x.Name)))
                .OrderBy(x => x.Name).ToList();
            DisplayModel none = DisplayModel.GetNone();
            configurations.Insert(0, new DisplayModel<ConfigurationNameAndGuid>(none.Id, none.Name, null));
            return configurations;
        }
    }
}
