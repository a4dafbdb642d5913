/*
 * Holds the settings of the configuration most recently published through
 * MeasureConfigurationChangeEvent, so the settings panel follows the configuration chosen
 * elsewhere. Settings stay null until the first publish.
 */
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Events;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers;
using EvmeVik.Revit.WPFStyles.Base;
using Prism.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels
{
    /// <summary>
    /// The settings of the configuration shown in the tree, following the configuration chosen.
    /// </summary>
    public class ConfigurationSettingsMainViewModel : BindableBase
    {
        private MeasureConfigurationSettings _settings;

        public ConfigurationSettingsMainViewModel(IEventAggregator eventAggregator)
        {
            // Subscribed in the constructor, so earlier publishes are missed. The handler reads
            // c.Model, so the payload must not be null.
            eventAggregator.GetEvent<MeasureConfigurationChangeEvent>().Subscribe(c => Settings = c.Model.Settings);
        }

        public MeasureConfigurationSettings Settings
        {
            get => _settings;
            // Private setter: only the event changes it.
            private set => SetProperty(ref _settings, value);
        }
    }
}
