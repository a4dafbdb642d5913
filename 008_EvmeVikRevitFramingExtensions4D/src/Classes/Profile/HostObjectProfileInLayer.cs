using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Profile
{
    /// <summary>
    /// A host's outline in the layer a frame is built on, drawn in plan: the horizontal plane at
    /// the host's base, and the layer's width.
    /// </summary>
    public class HostObjectProfileInLayer
    {
        private readonly double _layerWidth;

        public HostObjectProfileInLayer(Plane profilePlane, double layerWidth)
        {
            ProfilePlane = profilePlane;
            _layerWidth = layerWidth;
        }

        public Plane ProfilePlane { get; }

        public double GetCurrentLayerWidth()
        {
            return _layerWidth;
        }
    }
}
