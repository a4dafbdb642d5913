/*
 * Lists the connection directions used by the smart-detail workshop forms. Each member carries a
 * Localized attribute whose first argument is a resource key and whose second is an English
 * caption. No member has an explicit value, so each takes its position from zero: Top is 0,
 * TopOwnFaces is 1, BottomOtherFaces is 2, TopAndBottom is 3, and each later member is one more
 * than the one above it. Inserting or reordering members therefore changes the integer of every
 * member below, which matters wherever a value is stored or cast as a number.
 */
using EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop
{
    /// <summary>
    /// Members mix plain sides (Top, Left, Start) with connection kinds (TConnection,
    /// LButtConnection) and with variants suffixed OwnFaces, OtherFaces, ByIntersectionPointBased
    /// and ByIntersectionPointBasedOwnHosted. Location holds some of the same names in another
    /// order: Location.Bottom is 1 while ConnectionDirection.Bottom is 4, so converting between
    /// them by name keeps the meaning and converting by integer does not.
    /// </summary>
    public enum ConnectionDirection
    {
        [Localized("globalCaptionTop", "Top")]
        Top,
        [Localized("globalCaptionTopByOwnFaces", "Top - by own Faces")]
        TopOwnFaces,
        [Localized("globalCaptionBottomByOtherFaces", "Bottom - by other Faces")]
        BottomOtherFaces,
        [Localized("globalCaptionTopBottom", "Top & Bottom")]
        TopAndBottom,
        [Localized("globalCaptionBottom", "Bottom")]
        Bottom,
        [Localized("globalCaptionBottomOwnFaces", "Bottom - by own Faces")]
        BottomOwnFaces,
        [Localized("globalCaptionTopOtherFaces", "Top - by other Faces")]
        TopOtherFaces,
        [Localized("globalCaptionTopBottomOwnFaces", "Top & Bottom by own Faces")]
        TopAndBottomOwnFaces,
        [Localized("globalCaptionLeft", "Left")]
        Left,
        [Localized("globalCaptionRight", "Right")]
        Right,
        [Localized("globalCaptionTConnection", "T Connection")]
        TConnection,
        [Localized("globalCaptionLeftAndRight", "Left & Right")]
        LeftAndRight,
        [Localized("globalCaptionTButtConnection", "T Butt Connection")]
        TButtConnection,
        [Localized("globalCaptionLConnection", "L Connection")]
        LConnection,
        [Localized("globalCaptionLButtConnection", "L Butt Connection")]
        LButtConnection,
        [Localized("globalCaptionEndConnection", "End Connection")]
        EndConnection,
        [Localized("globalCaptionPerimeter", "Perimeter")]
        Perimeter,
        [Localized("globalCaptionTButtConnectionStart", "T Butt Connection Start")]
        TButtConnectionStart,
        [Localized("globalCaptionTButtConnectionEnd", "T Butt Connection End")]
        TButtConnectionEnd,
        [Localized("globalCaptionTopByIntersectionPointBased", "Top Connections")]
        TopByIntersectionPointBased,
        [Localized("globalCaptionBottomByIntersectionPointBased", "Bottom Connections")]
        BottomByIntersectionPointBased,
        [Localized("globalCaptionTopAndBottomByIntersectionPointBased", "Top & Bottom Connections")]
        TopAndBottomByIntersectionPointBased,
        [Localized("globalCaptionLeftByIntersectionPointBased", "Left Connections")]
        LeftByIntersectionPointBased,
        [Localized("globalCaptionRightByIntersectionPointBased", "Right Connections")]
        RightByIntersectionPointBased,
        [Localized("globalCaptionLeftAndRightByIntersectionPointBased", "Left & Right Connections")]
        LeftAndRightByIntersectionPointBased,
        /// <summary>
        /// The OwnHosted members use keys ending in Self and captions reading Self Connections, so
        /// a search of the resources for OwnHosted finds none of them.
        /// </summary>
        [Localized("globalCaptionTopByIntersectionPointBasedSelf", "Top Self Connections")]
        TopByIntersectionPointBasedOwnHosted,
        [Localized("globalCaptionBottomByIntersectionPointBasedSelf", "Bottom Self Connections")]
        BottomByIntersectionPointBasedOwnHosted,
        [Localized("globalCaptionTopAndBottomByIntersectionPointBasedSelf", "Top & Bottom Self Connections")]
        TopAndBottomByIntersectionPointBasedOwnHosted,
        [Localized("globalCaptionLeftByIntersectionPointBasedSelf", "Left Self Connections")]
        LeftByIntersectionPointBasedOwnHosted,
        [Localized("globalCaptionRightByIntersectionPointBasedSelf", "Right Self Connections")]
        RightByIntersectionPointBasedOwnHosted,
        [Localized("globalCaptionLeftAndRightByIntersectionPointBasedSelf", "Left & Right Self Connections")]
        LeftAndRightByIntersectionPointBasedOwnHosted,
        /// <summary>
        /// These member names put Start or End before Connection, while their keys put it after, as
        /// in LButtStartConnection with key globalCaptionLButtConnectionStart; take keys from the
        /// attribute, not from the member name.
        /// </summary>
        [Localized("globalCaptionLButtConnectionStart", "L Butt Connection Start")]
        LButtStartConnection,
        [Localized("globalCaptionLButtConnectionEnd", "L Butt Connection End")]
        LButtEndConnection,
        [Localized("globalCaptionEndConnectionStart", "End Connection Start")]
        EndConnectionStart,
        [Localized("globalCaptionEndConnectionEnd", "End Connection End")]
        EndConnectionEnd,
        [Localized("globalCaptionFreeStart", "Free Start")]
        FreeStart,
        [Localized("globalCaptionFreeEnd", "Free End")]
        FreeEnd,
        [Localized("globalCaptionLConnectionStart", "L Connection Start")]
        LConnectionStart,
        [Localized("globalCaptionLConnectionEnd", "L Connection End")]
        LConnectionEnd,
        [Localized("globalCaptionStart", "Start")]
        Start,
        [Localized("globalCaptionEnd", "End")]
        End,
        [Localized("globalCaptionStartAndEnd", "Start & End")]
        StartAndEnd,
        /// <summary>
        /// The caption is just Free, so FreeEndPoint differs from FreeStart and FreeEnd above it in
        /// both key and caption.
        /// </summary>
        [Localized("globalCaptionFreeEndPoint", "Free")]
        FreeEndPoint,
        /// <summary>
        /// XConnection is last and holds the highest value; members appended after it leave every
        /// existing value unchanged.
        /// </summary>
        [Localized("globalCaptionXConnection", "X Connection")]
        XConnection,
    }
}
