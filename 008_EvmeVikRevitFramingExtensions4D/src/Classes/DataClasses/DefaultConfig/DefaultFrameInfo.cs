using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.Model;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    /// <summary>
    /// A framing configuration: here its plates (top and bottom plates, top covers, bottom pads),
    /// each on non-sloped and on sloped host edges. When a pair is symmetrical, the sloped
    /// settings are a copy of the non-sloped ones.
    /// </summary>
    public class DefaultFrameInfo
    {
        public DefaultWallFrameInfo DefaultWallFrame { get; set; } = new DefaultWallFrameInfo();

        public PlateSettings TopPlateSettings { get; set; } = new PlateSettings();

        public PlateSettings SlopedTopPlateSettings { get; set; } = new PlateSettings();

        public bool SlopedAndNonSlopedTopPlateAreSymmetrical { get; set; } = true;

        public PlateSettings BottomPlateSettings { get; set; } = new PlateSettings();

        public PlateSettings SlopedBottomPlateSettings { get; set; } = new PlateSettings();

        public bool SlopedAndNonSlopedBottomPlateAreSymmetrical { get; set; } = true;

        public PlateSettings TopCoverSettings { get; set; } = new PlateSettings();

        public PlateSettings SlopedTopCoverSettings { get; set; } = new PlateSettings();

        public bool SlopedAndNonSlopedTopCoversAreSymmetrical { get; set; } = true;

        public PlateSettings BottomPadSettings { get; set; } = new PlateSettings();

        public PlateSettings SlopedBottomPadSettings { get; set; } = new PlateSettings();

        public bool SlopedAndNonSlopedBottomPadsAreSymmetrical { get; set; } = true;
    }
}
