/*
 * Lists the ways cutting between a detail and the elements it connects to can be chosen, each with
 * a key and an English caption; None is 0 and is the default.
 */
using EvmeVik.Revit.WPFStyles.Attributes;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop
{
    public enum CutConnectedElementWithDetailType
    {
        [LocalizationKey("cNone", "--None--")]
        None,

        [LocalizationKey("cLabelCutConnectedElementWithDetail", "Cut Connected Element")]
        CutConnectedElementWithDetails,

        [LocalizationKey("cLabelCutDetailWithConnectedElement", "Cut Detail")]
        CutDetailWithConnectedElement,

        [LocalizationKey("cLabelCutConnectedElementsHost", "Cut Connected Element Host")]
        CutConnectedElementsHostWidthDetail,
        
        [LocalizationKey("cLabelCutAllAroundElementsIntersectingDetail", "Cut by Connected Element")]
        CutAllAroundElementsIntersectingDetail,

        [LocalizationKey("cLabelCutHostAndConnectedElementWithDetailsNestedSolids", "Cut Host and Connected Element with Nested Detail Solids")]
        CutHostAndConnectedElementWithDetailsNestedSolids,

        [LocalizationKey("CutAllExceptConnectedElementAndHost", "Cut all Except Host and Connected Element")]
        CutAllWithDetailExceptConnectedElementAndHost,

        /// <summary>
        /// The caption is a regular string literal, so each doubled backslash becomes one backslash
        /// and the text reads Cut Wall\Floor\Roof.
        /// </summary>
        [LocalizationKey("cLabelCutWallFloorRoofAroundDetail", "Cut Wall\\Floor\\Roof")]
        CutWallFloorRoof,
    }
}
