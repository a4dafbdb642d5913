using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Bounding
{
    /// <summary>
    /// A box taken from some elements (in their own orientation) that framing members must keep
    /// out of.
    /// </summary>
    public class OrientedBoundingBoxFromElements
    {
        public BoundingBoxXYZ Box { get; set; }
    }
}
