namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening
{
    /// <summary>
    /// How an opening's header is framed: not at all, of header studs, of studs on top supports,
    /// or by a custom join.
    /// </summary>
    public enum OpeningHeaderType
    {
        None,
        HeaderStud,
        TopSupportHeaderStud,
        CustomJoin,
    }
}
