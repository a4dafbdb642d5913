namespace EvmeVik.Revit.FramingExtensions4D.Frame.Layers
{
    /// <summary>
    /// The host layer a frame is built on. MainLayer is null when the host's structure no longer
    /// holds the layer the frame was built on.
    /// </summary>
    public class FrameLayerInfo
    {
        public HostObjectLayerInfo MainLayer { get; set; }
    }
}
