using System.Collections.Generic;
using EvmeVik.Common.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions.SmartDimensionsIntegration;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>
    /// The smart dimensions of a setup: which smart dimension configuration the views are
    /// dimensioned with ("Smart Dimensions" tab).
    /// </summary>
    public class SmartDimensionSettings
    {
        public SmartDimensionsComboboxVm DimensionsComboboxVm { get; set; } = new SmartDimensionsComboboxVm();

        public void SetAllTemplates(List<DisplayModel<ConfigurationNameAndGuid>> templates)
        {
            DimensionsComboboxVm.SetAllTemplates(templates);
        }
    }
}
