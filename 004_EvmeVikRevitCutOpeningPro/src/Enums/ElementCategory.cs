/*
 * Element categories, such as the one an IInsulation entry is tied to. They cover duct shapes,
 * pipe systems, cable trays, conduits, IFC elements and beams, each with a caption key and text.
 * None is 0 and the default.
 */
using EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm;

namespace EvmeVik.Revit.CutOpeningPro.Enums;

public enum ElementCategory
{
    [LocalizedAttribute("globalCaptptionNone", "None")]
    None = 0,

    [LocalizedAttribute("globalCaptionRectangularDuct", "Rectangular Duct")]
    RectangularDuct,

    [LocalizedAttribute("globalCaptionRoundDuct", "Round Duct")]
    RoundDuct,

    [LocalizedAttribute("globalCaptionOvalDuct", "Oval Duct")]
    OvalDuct,

    [LocalizedAttribute("globalCaptionPipesFireProtection", "Pipes: Fire Protection")]
    PipesFireProtection,

    [LocalizedAttribute("globalCaptionPipesPlumbing", "Pipes: Plumbing")]
    PipesPlumbing,

    [LocalizedAttribute("globalCaptionPipesSanitary", "Pipes: Sanitary")]
    PipesSanitary,

    [LocalizedAttribute("globalCaptionPipesHydronic", "Pipes: Hydronic")]
    PipesHydronic,

    [LocalizedAttribute("globalCaptionCableTrays", "Cable Trays")]
    CableTrays,

    [LocalizedAttribute("globalCaptionConduits", "Conduits")]
    Conduits,

    [LocalizedAttribute("globalCaptionIFCElement", "IFC Element")]
    IfcElement,

    /// <summary>
    /// PipesOther (11) and Beams (12) come after IfcElement (10), so the pipe categories are not
    /// contiguous: a range test on 4 to 7 catches the four named pipe systems but misses
    /// PipesOther.
    /// </summary>
    [LocalizedAttribute("globalCaptionPipesOther", "Pipes: Other")]
    PipesOther,

    [LocalizedAttribute("globalCaptionBeams", "Beams")]
    Beams,
}
