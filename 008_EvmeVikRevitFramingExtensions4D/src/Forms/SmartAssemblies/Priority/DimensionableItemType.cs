namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority
{
    /// <summary>
    /// The kinds of item a smart assembly view dimensions; the priority list orders them.
    /// SmartDimensions is the item dimensioned by the setup's smart dimension configuration.
    /// </summary>
    public enum DimensionableItemType
    {
        Unknown,
        HostedElements,
        Openings,
        ClosedLoopHoles,
        HoleFromDwg,
        CutByLowerLevel,
        CutByHigherLevel,
        CutByConnect,
        TotalDimenison,
        CutOpeningByDepth,
        CutOpeningNonStandart,
        CutBySecondaryAxisLenI_Max,
        CutBySecondaryAxisLenU_Max,
        CutBySecondaryAxisLenUV_Max,
        CutBySecondaryAxisLenW_Max,
        HostedSteelElements,
        HostedMasses,
        CutByRoundObject,
        CutHole,
        Rebar,
        SmartDimensions
    }
}
