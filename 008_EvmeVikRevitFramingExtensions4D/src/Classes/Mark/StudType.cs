namespace EvmeVik.Revit.FramingExtensions4D.Classes.Mark
{
    /// <summary>
    /// The role of a member in a frame: studs, plates, opening members, joins, and the details
    /// placed on members. INVALID, the default, is no role.
    /// </summary>
    public enum StudType
    {
        INVALID,
        VerticalStud,
        WallEndStud,
        WallStartSegmentStud,
        WallEndSegmentStud,
        WallEndFEnd,
        WallEndLEnd,
        TJoinStud,
        VJoinStud,
        RidgeStud,
        KingStud,
        TrimmerStud,
        TopTrimmerStud,
        BottomTrimmerStud,
        TopCrippleStud,
        BottomCripleStud,
        HeaderStud,
        TopSupportHeaderStud,
        SillStud,
        TopStud,
        BottomStud,
        TopCover,
        BottomPad,
        NoggingStud,
        HorizontalOrFalseStator,
        DetailsOnStud,
        DetailsOnHorizontal,
    }
}
