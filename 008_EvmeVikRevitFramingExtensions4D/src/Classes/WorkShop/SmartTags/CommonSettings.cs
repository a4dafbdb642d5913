namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>
    /// The settings a tagging rule shares over all its view kinds, for the element category it
    /// tags (-1 when the rule is by group).
    /// </summary>
    public class CommonSettings
    {
        public CommonSettings()
        {
        }

        public CommonSettings(int category)
        {
            Category = category;
        }

        public int Category { get; set; } = -1;
    }
}
