namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    /// <summary>
    /// Base of the line-based smart detail rules; SelectedTabIndex is the tab of the rule's tree
    /// node that shows it.
    /// </summary>
    public class LineBasedRule : SDRule
    {
        public int SelectedTabIndex;
    }
}
