/*
 * Holds on/off switches that AdvancedExportConfigConfigManager passes unchanged to every
 * AdvancedConfigTreeWindowVM it builds. By their names, they decide which tabs and which fields
 * inside them are shown. Every flag starts true except SheetingTrimmingCombineLayersVisible.
 */
namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    public class AdvancedExportSettingsVisibility
    {
        /// <summary>
        /// The only flag without an initializer, so it is false unless a caller sets it.
        /// </summary>
        public bool SheetingTrimmingCombineLayersVisible { get; set; }
        public bool ElementIdNameConfigTabVisible { get; set; } = true;
        public bool MainFrameTabVisible { get; set; } = true;
        public bool MembraneNailingConfigTabVisible { get; set; } = true;
        public bool InteriorSheatingNailingTabVisible { get; set; } = true;
        public bool ExteriorSheatingNailingTabVisible { get; set; } = true;
        public bool SheetingTrimmingConfigTabVisible { get; set; } = true;
        public bool SheetingTrimmingConfigTabControlCodeVisible { get; set; } = true;
        public bool SheetingTrimmingConfigTabCommandCodeVisible { get; set; } = true;
        public bool SheetingTrimmingConfigTabOverlapingRoundHolesCommandCodeVisible { get; set; } = true;
        public bool NailersMarkingConfigTabProviderVisible { get; set; } = true;
        public bool SidingTrimmingConfigTabVisible { get; set; } = true;
        public bool SidingTrimmingConfigTabControlCodeVisible { get; set; } = true;
        public bool SidingTrimmingConfigTabCommandCodeVisible { get; set; } = true;
        public bool SidingNailingConfigTabVisible { get; set; } = true;

        /// <summary>
        /// These remaining flags also default to true, so a caller only sets the ones it wants
        /// false.
        /// </summary>
        public bool SheetingTrimmingConfigTabBlockedAreaVisible { get; set; } = true;
        public bool SheetingTrimmingTreatRoundEdgeHolesAsInnerVisible { get; set; } = true;
        public bool SheetingTrimmingTreatOverlapingRoundHolesAsInnerVisible { get; set; } = true;
        public bool SheetingTrimmingOverlapingRoundHolesCommandTypeVisible { get; set; } = true;
        public bool SheetingTrimmingRoundHolesCommandTypeVisible { get; set; } = true;
        public bool SheetingNominalSheathingWidthVisible { get; set; } = true;
        public bool SidingNailingCommandTypeVisible { get; set; } = true;
        public bool SidingNailingDeviceIndexVisible { get; set; } = true;
        public bool SidingNailingNailsInBlockedAreaVisible { get; set; } = true;
        public bool SheetingTrimmingRectangularHoleTrimOverrideSizeVisible { get; set; } = true;
    }
}
