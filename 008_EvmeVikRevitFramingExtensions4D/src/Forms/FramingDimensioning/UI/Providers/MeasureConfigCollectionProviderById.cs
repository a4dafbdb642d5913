/*
 * Chooses the configuration wrapper whose model ID equals the last used configuration stored in
 * the application settings.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Application;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Providers
{
    /// <summary>
    /// Picks the configuration last used, by its id; null when none of the list has it.
    /// </summary>
    public class MeasureConfigCollectionProviderById : ICollectionItemProvider<MeasureConfigurationWrapper>
    {
        private readonly IProvider<AppSettings> _lastConfigProvider;

        public MeasureConfigCollectionProviderById(IProvider<AppSettings> lastConfigProvider)
        {
            // Kept so that the settings are asked for on each Provide call rather than once.
            _lastConfigProvider = lastConfigProvider;
        }

        public MeasureConfigurationWrapper Provide(IEnumerable<MeasureConfigurationWrapper> items)
        {
            AppSettings settings = _lastConfigProvider.Provide();
            // The first match wins if two share an ID. An empty list or no match gives null.
            return items.FirstOrDefault(c => c.Model.ID == settings.LastUsedConfiguration);
        }
    }
}
