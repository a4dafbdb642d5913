namespace EvmeVik.CollectionExtensions.RangedCollection
{
    /// <summary>
    /// One range From–To of an ordered list of ranges. ShowNotificationCircle marks a range a tool
    /// changed, for the user to review.
    /// </summary>
    public interface IRangeCollectionItem
    {
        double From { get; set; }
        double To { get; set; }
        bool ShowNotificationCircle { get; set; }
    }
}
