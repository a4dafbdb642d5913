using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.Common.Factories;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories
{
    /// <summary>
    /// The rule picker of a configuration.
    /// </summary>
    public class ElementMeasureBuilderByConfigurationFactory : IFactory<ElementMeasureBuilder, MeasureConfiguration>
    {
        public ElementMeasureBuilder Create(MeasureConfiguration configuration) => new ElementMeasureBuilder(configuration);
    }
}
