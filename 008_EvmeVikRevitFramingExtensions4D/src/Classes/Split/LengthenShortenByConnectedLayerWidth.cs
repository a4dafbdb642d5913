namespace EvmeVik.Revit.FramingExtensions4D.Classes.Split
{
    /// <summary>
    /// How a plate end at a frame join follows the width of the connected layer.
    /// </summary>
    public enum LengthenShortenByConnectedLayerWidth
    {
        None,
        Lengthen,
        Shorten,
    }
}
