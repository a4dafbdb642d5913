using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Manager
{
    /// <summary>
    /// The measurement manager of a configuration's settings, for the view the provider gives.
    /// </summary>
    public class MeasurementManagerFactoryByConfig
    {
        public MeasurementManagerFactoryByConfig(IProvider<View> viewProvider)
        {
        }

        public MeasurementManager Create(MeasureConfigurationSettings settings) => new MeasurementManager(settings.TotalMeasureDetails);
    }
}
