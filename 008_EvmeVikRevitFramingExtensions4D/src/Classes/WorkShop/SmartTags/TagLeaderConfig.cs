namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>
    /// Whether smart tags are placed with a leader.
    /// </summary>
    public class TagLeaderConfig
    {
        public bool TagWithLeader { get; set; }
    }
}
