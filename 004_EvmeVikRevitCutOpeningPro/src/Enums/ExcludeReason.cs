/*
 * Reasons a cutting/host pair gets no opening. They range from missing or rejected configuration
 * and unsupported or linked elements to geometry cases such as parallel location lines,
 * cylindrical or ruled faces, partial intersections and positions out of Revit bounds. NotExcluded
 * is 0, so a default value means the pair was not excluded. IOpeningInsertionData keeps one of
 * these next to its ExcludeCategory.
 */
using EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm;

namespace EvmeVik.Revit.CutOpeningPro.Enums;

public enum ExcludeReason
{
    [LocalizedAttribute("globalCaptionNotExluded", "Not excluded")]
    NotExcluded = 0,

    [LocalizedAttribute("globalCaptionNotSupportedHost", "Not supported Host")]
    NotSupportedHost = 1,

    [LocalizedAttribute("globalCaptionIntersectionNotFoundForLocationLine", "Intersection not found")]
    IntersectionNotFoundForLocationLine = 2,

    [LocalizedAttribute("globalCaptionIntersectingCylindrical", "Not supported cylindrical face intersection")]
    IntersectingCylindrical = 3,

    [LocalizedAttribute("globalCaptionParallelToLocationLine", "Parallel location lines")]
    ParallelToLocationLine = 4,

    [LocalizedAttribute("globalCaptionHostIsFaceWall", "Not supported \"Slanted Wall\" intersection")]
    HostIsFaceWall = 5,

    [LocalizedAttribute("globalCaptionIntersectingRuledFace", "Not supported \"Ruled Face\" intersection")]
    IntersectingRuledFace = 6,

    [LocalizedAttribute("globalCaptionIntersectingHorizontalHostNotVertical", "Vertical element is required for intersection with host")]
    IntersectingHorizontalHostNotVertical = 7,

    [LocalizedAttribute("globalCaptionOpeningIsToSmall", "To small opening")]
    OpeningIsToSmall = 8,

    [LocalizedAttribute("globalCaptionNotSupportedCuttingElement", "Not supported cutting element")]
    NotSupportedCuttingElement = 9,

    [LocalizedAttribute("globalCaptionCutElementOffsetConfigNotFound", "Offset configuration")]
    CutElementOffsetConfigNotFound = 10,

    /// <summary>
    /// DoesNotMeetInterferenceRequirements (11) is captioned as a full intersection being expected,
    /// while NotFullIntersection (29) covers partial intersections under its own key.
    /// </summary>
    [LocalizedAttribute("globalCaptionDoesNotMeetInterferenceRequirements", "Full intersection expected")]
    DoesNotMeetInterferenceRequirements = 11,

    [LocalizedAttribute("globalCaptionOffsetInterferenceJoinOpeningsSettingsNotFound", "Offsets, Interference check and Join configurations not found")]
    OffsetInterferenceJoinOpeningsSettingsNotFound = 12,

    [LocalizedAttribute("globalCaptionNoInterferenceSettings", "Intereference configuration")]
    NoInterferenceSettings = 13,

    [LocalizedAttribute("globalCaptionCuttingElementNotFound", "Cutting element not found")]
    CuttingElementNotFound = 14,

    [LocalizedAttribute("globalCaptionHostElementNotFound", "Host element not found")]
    HostElementNotFound = 15,

    [LocalizedAttribute("globalCaptionInsulationNotFound", "Insulation configuration")]
    InsulationNotFound = 16,

    [LocalizedAttribute("globalCaptionNoJoinSettings", "Join configuration")]
    NoJoinSettings = 17,

    [LocalizedAttribute("globalCaptionLinkedCuttingElement", "Linked cutting elements are not supported")]
    LinkedCuttingElementNotSupported = 18,

    [LocalizedAttribute("globalCaptionUnexpectedErrorOccured", "Unexpected error")]
    UnexpectedErrorOccured = 19,

    [LocalizedAttribute("globalCaptionNotMapped", "No mapping data")]
    NoMappingInfo = 20,

    /// <summary>
    /// CuttingElementNotSupportedInHtmlRead (21) and HostElementNotSupportedInHtmlRead (22) reuse
    /// the caption keys of NotSupportedCuttingElement and NotSupportedHost, so a report shows them
    /// with the same text; only the numeric value tells them apart.
    /// </summary>
    [LocalizedAttribute("globalCaptionNotSupportedCuttingElement", "Not supported cutting element")]
    CuttingElementNotSupportedInHtmlRead = 21,

    [LocalizedAttribute("globalCaptionNotSupportedHost", "Not supported Host")]
    HostElementNotSupportedInHtmlRead = 22,


    /// <summary>
    /// From here on values are implicit: MissingConfiguration is 23, RejectedByConfiguration 24,
    /// and so on up to OutOfRevitBounds at 33. Inserting a member above this point renumbers every
    /// later one, which changes the meaning of any value kept as an integer.
    /// </summary>
    [LocalizedAttribute("globalCaptionMissingConfigurations", "Missing configurations")]
    MissingConfiguration,

    [LocalizedAttribute("globalCaptionRejectedByConfig", "Rejected by configuration")]
    RejectedByConfiguration,

    [LocalizedAttribute("globalCaptionLinkedHostElement", "Linked host elements are not supported")]
    LinkedHostElementNotSupported,

    /// <summary>
    /// NotSupportedCuttingElementFree (26) and NotSupportedHostFree (28) share captions with
    /// NotSupportedCuttingElement and NotSupportedHost. Unlike the Free members of ExcludeCategory,
    /// their text says nothing about the standard version.
    /// </summary>
    [LocalizedAttribute("globalCaptionNotSupportedCuttingElement", "Not supported cutting element")]
    NotSupportedCuttingElementFree,

    [LocalizedAttribute("globalCaptionNotSupportedIfcCuttingElement", "Not supported IFC cutting element")]
    NotSupportedIfcCuttingElementFree,

    [LocalizedAttribute("globalCaptionNotSupportedHost", "Not supported Host")]
    NotSupportedHostFree,


    [LocalizedAttribute("globalCaptionNotFullIntersection", "Not supported partial intersection")]
    NotFullIntersection,

    [LocalizedAttribute("globalCaptionNotSupportedCurvedElement", "Not supported curved cutting element")]
    NotSupportedCurvedCuttingElement,

    [LocalizedAttribute("globalCaptionCuttingElementSideVectorsNotCalculated", "Cutting element width and height vectors could not be calculated")]
    CuttingElementSideVectorsNotCalculated,

    [LocalizedAttribute("globalCaptionCouldNotParseHostElementGeometry", "Unable to parse host element geometry for insertion calculations")]
    CouldNotParseHostElementGeometry,

    [LocalizedAttribute("globalCaptionOutOfRevitBounds", "Out of Revit bounds")]
    OutOfRevitBounds,
}
