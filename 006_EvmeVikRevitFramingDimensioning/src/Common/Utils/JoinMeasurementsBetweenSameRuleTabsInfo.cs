namespace EvmeVik.Revit.FramingDimensioning.Common.Utils
{
    /// <summary>
    /// Marks measurements of a rule's tabs that are joined together: the group they join in (the
    /// rule) and their priority in it ("0" for the tab that places the dimensions).
    /// </summary>
    public class JoinMeasurementsBetweenSameRuleTabsInfo
    {
        public JoinMeasurementsBetweenSameRuleTabsInfo(string groupKey, string priority)
        {
            GroupKey = groupKey;
            Priority = priority;
        }

        public string GroupKey { get; }

        public string Priority { get; }
    }
}
