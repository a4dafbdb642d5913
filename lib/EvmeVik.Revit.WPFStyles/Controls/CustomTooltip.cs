namespace EvmeVik.Revit.WPFStyles.Controls
{
    /// <summary>
    /// The content of a styled tooltip: a title line and a description below it.
    /// </summary>
    public class CustomTooltip
    {
        public CustomTooltip(string title, string description)
        {
            Title = title;
            Description = description;
        }

        public string Title { get; private set; }

        public string Description { get; private set; }
    }
}
