using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions.SmartDimensionsIntegration;
using EvmeVik.Revit.FramingExtensions4D.Classes.XmlConfigurations;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx
{
    /// <summary>
    /// The smart assemblies (dimensioning) setups as the tools read them.
    /// </summary>
    public static class SmartAssembliesCache
    {
        /// <summary>
        /// Every stored setup, read from the setups folder at each call; the document's own are
        /// the same.
        /// </summary>
        public static List<SmartAssembliesSettingsVM> GetAllDimensioningConfigsFull(Document doc)
        {
            return AssemblyWorkshopConfigRepository.GetRepository().GetConfigBaseInfo();
        }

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
