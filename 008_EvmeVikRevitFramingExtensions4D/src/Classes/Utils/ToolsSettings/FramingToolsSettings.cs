namespace EvmeVik.Revit.FramingExtensions4D.Classes.Utils.ToolsSettings
{
    /// <summary>
    /// How the framing tools treat a frame when it is edited.
    /// </summary>
    public class FramingToolsSettings
    {
        /// <summary>
        /// Rebuild the frame before its settings window opens, so the window edits current geometry.
        /// </summary>
        public bool UpdateBeforeModify { get; set; }

        /// <summary>
        /// Cut the studs between the bottom and top plates back to the plates' faces.
        /// </summary>
        public bool UseCopingOrCutting { get; set; }

        /// <summary>
        /// In stepped walls, end the studs on the solids of the plates they cross, not only on
        /// the plates' location lines.
        /// </summary>
        public bool ReintersectStudsWithPlatesSolids { get; set; }

        /// <summary>
        /// Values of wood elements may be given as formulas.
        /// </summary>
        public bool EnableFormulasForWoodElements { get; set; }
    }
}
