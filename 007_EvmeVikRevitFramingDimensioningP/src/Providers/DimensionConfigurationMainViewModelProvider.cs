/*
 * Builds the dimension configuration view model from the shared ItemsProvider. It wires one
 * DimensionConfigurationViewModel with the event aggregator and the dimension and tag type
 * repositories, plus the measure config repository and provider.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels;
using EvmeVik.ElementExtentions;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Providers
{
    public class DimensionConfigurationMainViewModelProvider : IProvider<DimensionConfigurationMainViewModel>
    {
        private ItemsProvider _provider;
        public DimensionConfigurationMainViewModelProvider(ItemsProvider provider)
        {
            _provider = provider;
        }
        public DimensionConfigurationMainViewModel Provide()
        {
            // A default ElementMeasureRule is created only to supply its Name as the configuration
            // name.
            ElementMeasureRule r = new ElementMeasureRule();
            
            // DocumentProvider is queried on every Provide call, and a new UIApplication is
            // wrapped around that document's Application for DocHolder.
            return new DimensionConfigurationMainViewModel(
                new DimensionConfigurationViewModel(
                    _provider.EventAggregator,
                    _provider.DimensionTypeRepository,
                    _provider.TagTypeRepository),
                _provider.ElementMeasureConfigRepository,
                _provider.ElementMeasureConfigProvider,
                _provider.EventAggregator,
                r.Name)
            {
                DocHolder = new DocumentContainer(new Autodesk.Revit.UI.UIApplication(_provider.DocumentProvider.Provide().Application))
            };
        }


    }
}
