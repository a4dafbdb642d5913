namespace EvmeVik.Revit.Extentions.InsertElements.Grouping
{
    /// <summary>
    /// Marks a class that finds the inserted elements of a group.
    /// </summary>
    public interface IGroupingManager
    {
    }
}
