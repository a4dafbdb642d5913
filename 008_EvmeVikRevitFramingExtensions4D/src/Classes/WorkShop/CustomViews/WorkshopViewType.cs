namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.CustomViews
{
    /// <summary>
    /// Where a workshop view is created: as a view of a Revit assembly, or as a free section view
    /// around the framed host (makeshift assembly).
    /// </summary>
    public enum WorkshopViewType
    {
        AssemblyView,
        FreeSectionView,
    }
}
