namespace EvmeVik.CollectionExtensions.RangedCollection
{
    /// <summary>
    /// An item of a list that the user can select.
    /// </summary>
    public interface ISelectedItemVM
    {
        bool IsSelected { get; set; }
    }
}
