namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.PartAnalysis.CncNailing
{
    /// <summary>
    /// The settings of CNC nailing, one config item each: offsets of the nailing lines (the
    /// _NrN suffix is the number the settings picture shows at that offset), spacings, device
    /// index, stud nailing switches and the nailers filter rules.
    /// </summary>
    public enum NailingLineOffsetType
    {
        FromSideEdge_Nr1,
        FromSideEdge_Nr1_Vertical,
        FromParallelSplitEdge_Nr2,
        FromSelf_Nr3,
        FromSelfEnd_Nr4,
        FromSelfEnd_Nr4Studs,
        FromSplitingEdge_Nr5,
        FromSplitingEdgeVertical_Nr5,
        MinimalFromSideEdge_Nr6,
        NailingSpacing,
        NailingSpacingExterior,
        NailingSpacingInterior,
        NailingDeviceIndex,
        NailToStuds,
        TopHeaderNailedWithStuds,
        HorizontalCenterNailingbyLength,
        VerticalCenterNailingbyWidth,
        NailersFilteringRules,
    }
}
