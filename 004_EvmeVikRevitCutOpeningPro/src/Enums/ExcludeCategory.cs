/*
 * Report categories for pairs that were left out or went wrong, each with a caption key and text.
 * None is 0 and the default, and the others count up from 1 in order. The last six members end in
 * Free, take values 7 to 12, and have captions that point the user to the standard version.
 */
using EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm;

namespace EvmeVik.Revit.CutOpeningPro.Enums;

public enum ExcludeCategory
{
    [LocalizedAttribute("globalCaptptionNone", "None")]
    None = 0,

    /// <summary>
    /// RejectedByConfiguration and MissingConfiguration use the same caption keys as the
    /// ExcludeReason members of the same names, so both enums show the same text for them.
    /// </summary>
    [LocalizedAttribute("globalCaptionRejectedByConfig", "Rejected by configuration")]
    RejectedByConfiguration = 1,

    [LocalizedAttribute("globalCaptionMissingConfigurations", "Missing configurations")]
    MissingConfiguration,

    [LocalizedAttribute("globalCaptionNotFoundInModel", "Not found elements")]
    NotFoundInModel,

    [LocalizedAttribute("globalCaptionInvalidIntersection", "Invalid intersections")]
    NotSupportedIntersection,

    [LocalizedAttribute("globalCaptionNotSupportedElements", "Not supported elements")]
    NotSupportedElement,

    /// <summary>
    /// Invalid is 6, and its caption speaks of pairs with errors, so it groups pairs rather than
    /// naming a single reason.
    /// </summary>
    [LocalizedAttribute("globalCaptionInvalidReport", "Pairs with errors")]
    Invalid,

    [LocalizedAttribute("globalCaptionNotSupportedLinkedCuttingElementsFree", "Linked cutting elements are not supported. Please consider purchasing standard version of this software.")]
    NotSupportedLinkedCuttingElementFree,

    [LocalizedAttribute("globalCaptionNotSupportedLinkedHostElementsFree", "Linked host elements are not supported. Please consider purchasing standard version of this software.")]
    NotSupportedLinkedHostElementFree,

    [LocalizedAttribute("globalCaptionNotSupportedCuttingElementsFree", "Not supported cutting elements. Please consider purchasing standard version of this software.")]
    NotSupportedCuttingElementFree,

    [LocalizedAttribute("globalCaptionNotSupportedIfcCuttingElementsFree", "Not supported IFC cutting elements. Please consider purchasing standard version of this software.")]
    NotSupportedIfcCuttingElementFree,

    [LocalizedAttribute("globalCaptionNotSupportedHostElementsFree", "Not supported host elements. Please consider purchasing standard version of this software.")]
    NotSupportedHostElementFree,

    [LocalizedAttribute("globalCaptionInvalidIntersectionFree", "Invalid intersections. Please consider purchasing standard version of this software.")]
    NotSupportedIntersectionFree,
}
