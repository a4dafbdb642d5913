using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.Services.Miter
{
    /// <summary>
    /// Whether the plates of a kind are built alike on sloped and non-sloped host edges.
    /// </summary>
    public static class PlatesDifferentBlocksHelper
    {
        /// <summary>
        /// The configuration's flag for the plate kind; a kind other than bottom plate, top cover
        /// or bottom pad reads the top plates' flag.
        /// </summary>
        public static bool IsPlatesSymmetrical(DefaultFrameInfo frameConfiguration, StudType plateType)
        {
            switch (plateType)
            {
                case StudType.BottomStud:
                    return frameConfiguration.SlopedAndNonSlopedBottomPlateAreSymmetrical;
                case StudType.TopCover:
                    return frameConfiguration.SlopedAndNonSlopedTopCoversAreSymmetrical;
                case StudType.BottomPad:
                    return frameConfiguration.SlopedAndNonSlopedBottomPadsAreSymmetrical;
                default:
                    return frameConfiguration.SlopedAndNonSlopedTopPlateAreSymmetrical;
            }
        }
    }
}
