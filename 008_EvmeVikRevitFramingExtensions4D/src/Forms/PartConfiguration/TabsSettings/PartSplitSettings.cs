using EvmeVik.SplitExtentions;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.TabsSettings
{
    /// <summary>
    /// How parts are split (SplitS); the configuration window creates it when a saved file has none.
    /// </summary>
    public class PartSplitSettings
    {
        public SplitSettings SplitS { get; set; }
    }
}
