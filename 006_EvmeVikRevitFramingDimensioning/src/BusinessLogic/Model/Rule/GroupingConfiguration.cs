namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    /// <summary>
    /// How the measurements of a view are grouped; no grouping option is read yet.
    /// </summary>
    public class GroupingConfiguration
    {
    }
}
