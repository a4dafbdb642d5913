namespace EvmeVik.Revit.FramingExtensions4D.Frame.Layers
{
    /// <summary>
    /// One layer of a host's structure as a frame remembers it: what it is, its place from the
    /// exterior, its material and its thickness.
    /// </summary>
    public class HostObjectLayerInfo : IHostObjectLayerInfo
    {
        public string Function { get; set; } = "";

        public int Number { get; set; }

        public string Material { get; set; } = "";

        public string Thickness { get; set; } = "";
    }
}
