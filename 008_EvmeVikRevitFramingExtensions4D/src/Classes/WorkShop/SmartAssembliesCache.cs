using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions.SmartDimensionsIntegration;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// The smart assemblies setups the tools start from.
    /// </summary>
    public static class SmartAssembliesCache
    {
        /// <summary>
        /// The built-in setups, written to the dimensioning configuration folder as predefined:
        /// "Example" without smart dimensions and "Example with Sdim", dimensioned with the first
        /// stored smart dimension configuration.
        /// </summary>
        public static List<SmartAssembliesSettingsVM> CreateDefaultConfigurations()
        {
            var example = new SmartAssembliesSettingsVM { ConfigurationName = "Example", GUID = Guid.NewGuid().ToString(), IsPedefinedConfig = true };
            var exampleWithSdim = new SmartAssembliesSettingsVM { ConfigurationName = "Example with Sdim", GUID = Guid.NewGuid().ToString(), IsPedefinedConfig = true };
            exampleWithSdim.SmartDimensionSettings.DimensionsComboboxVm.SelectedConfiguration =
                SmartDimensionsInSmartAssembliesConfigurationRepository.LoadAvailableConfigurations().FirstOrDefault(x => x.Value != null)?.Value;

            var configurations = new List<SmartAssembliesSettingsVM> { example, exampleWithSdim };
            configurations.ForEach(x => x.Persist());
            return configurations;
        }
    }
}
