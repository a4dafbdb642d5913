namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    /// <summary>
    /// The tab provider for exterior sheathing tab in FL configure walls tree view: the
    /// InteriorSheatingNailingTab under its own tag.
    /// </summary>
    public class ExteriorSheatingNailingTab : InteriorSheatingNailingTab
    {
        public ExteriorSheatingNailingTab(string displayNameMlCode, string displayNameDefault,
            string groupBoxNameMlCode, string groupBoxNameDefault)
            : base(displayNameMlCode, displayNameDefault, groupBoxNameMlCode, groupBoxNameDefault)
        {
            TAG = "ExteriorSheatingNailingTab";
        }
    }
}
