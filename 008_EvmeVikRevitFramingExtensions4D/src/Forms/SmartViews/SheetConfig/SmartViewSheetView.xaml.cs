/*
 * Lists the choices for a sheet view's category filter and for its horizontal and vertical layout
 * direction. Each member has a LocalizationKey attribute giving a resource key and a fallback
 * caption, and every member is given an explicit number.
 */
using EvmeVik.Revit.WPFStyles.Attributes;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartViews.SheetConfig
{
    public class SmartViewSheetViewEnums
    {
        /// <summary>
        /// All is 0; the others run from 1 to 18, first covering view kinds (plans, details, 3D,
        /// elevations, sections, callouts, legends, drafting views, schedules, assembly views) and
        /// then disciplines.
        /// </summary>
        public enum SheetViewFilterCategories
        {
            [LocalizationKey("globalCaptionAll", "All.")]
            All = 0,
            [LocalizationKey("globalCaptionStructuralPlans", "StructuralPlans")]
            EngineeringPlan = 1,
            [LocalizationKey("globalCaptionFloorPlans", "FloorPlans")]
            FloorPlan = 2,
            [LocalizationKey("globalCaptionCeilingPlans", "CeilingPlans")]
            CeilingPlan = 3,
            [LocalizationKey("globalCaptionDetailViews", "DetailViews")]
            Detail = 4,
            [LocalizationKey("globalCaption3DViews", "ThreeDViews")]
            ThreeD = 5,
            [LocalizationKey("globalCaptionElevations", "Elevations")]
            Elevation = 6,
            [LocalizationKey("globalCaptionSections", "Sections")]
            Section = 7,
            [LocalizationKey("globalCaptionCallouts", "Callouts")]
            Callout = 8,
            [LocalizationKey("globalCaptionLegends", "Legends")]
            Legend = 9,
            [LocalizationKey("globalCaptionDraftingViews", "DraftingViews")]
            DraftingView = 10,
            [LocalizationKey("globalCaptionSchedules", "Schedules")]
            Schedule = 11,
            [LocalizationKey("globalCaptionAssemblyViews", "AssemblyViews")]
            AssemblyView = 12,
            [LocalizationKey("globalCaptionArchitectural", "Architectural")]
            Architectural = 13,
            [LocalizationKey("globalCaptionStructural", "Structural")]
            Structural = 14,
            [LocalizationKey("globalCaptionMechanical", "Mechanical")]
            Mechanical = 15,
            [LocalizationKey("globalCaptionElectrical", "Electrical")]
            Electrical = 16,
            [LocalizationKey("globalCaptionPlumbing", "Plumbing")]
            Plumbing = 17,
            [LocalizationKey("globalCaptionCoordination", "Coordination.")]
            Coordination = 18,
        }

        /// <summary>
        /// Pairs with the vertical enum below; both use 0 for the default direction and 1 for the
        /// reverse.
        /// </summary>
        public enum SheetViewLayoutRuleDirectionHorizontal
        {
            [LocalizationKey("globalCaptionLeftToRight", "LeftToRight.")]
            LeftToRight = 0,
            [LocalizationKey("globalCaptionRightToLeft", "RightToLeft.")]
            RightToLeft = 1,
        }

        public enum SheetViewLayoutRuleDirectionVertical
        {
            [LocalizationKey("globalCaptionTopToBottom", "TopToBottom.")]
            TopToBottom = 0,
            [LocalizationKey("globalCaptionBottomToTop", "BottomToTop.")]
            BottomToTop = 1,
        }
    }
}
