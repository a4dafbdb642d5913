/*
 * Holds one settings group per rebar view case, plus the smart dimension choice. SetAllTemplates
 * hands the offered configurations to that choice, which finds the saved selection by GUID, then
 * by name, and otherwise falls back to none.
 */
using System.Collections.Generic;
using EvmeVik.Common.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions.SmartDimensionsIntegration;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>
    /// Rebar dimensioning settings, one group per rebar tab of the tree, and the smart dimension
    /// configuration rebar is dimensioned with.
    /// </summary>
    public class RebarSettings
    {
        /// <summary>
        /// Each group starts empty, so a stored setup that lacks one still has a usable group.
        /// </summary>
        public SmartAssembliesSettingsGroup ParallelToViewPlane { get; set; } = new SmartAssembliesSettingsGroup();

        public SmartAssembliesSettingsGroup PerpendicularToViewPlane { get; set; } = new SmartAssembliesSettingsGroup();

        public SmartAssembliesSettingsGroup ParallelBarSetsInView { get; set; } = new SmartAssembliesSettingsGroup();

        public SmartAssembliesSettingsGroup SingleBarInView { get; set; } = new SmartAssembliesSettingsGroup();

        public SmartAssembliesSettingsGroup CommonDimensioningInView { get; set; } = new SmartAssembliesSettingsGroup();

        public SmartDimensionsComboboxVm DimensionsComboboxVm { get; set; } = new SmartDimensionsComboboxVm();

        public void SetAllTemplates(List<DisplayModel<ConfigurationNameAndGuid>> templates)
        {
            // Replaces the offered list and may fire the choice's change callback.
            DimensionsComboboxVm.SetAllTemplates(templates);
        }
    }
}
