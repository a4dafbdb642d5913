using System.Collections.Generic;
using System.Linq;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Providers
{
    /// <summary>
    /// Picks the configuration of the given name; null when none of the list has it.
    /// </summary>
    public class MeasureConfigCollectionProviderByName : ICollectionItemProvider<MeasureConfigurationWrapper>
    {
        private readonly string _name;

        public MeasureConfigCollectionProviderByName(string name)
        {
            _name = name;
        }

        public MeasureConfigurationWrapper Provide(IEnumerable<MeasureConfigurationWrapper> items) =>
            items.FirstOrDefault(c => c.Name == _name);
    }
}
