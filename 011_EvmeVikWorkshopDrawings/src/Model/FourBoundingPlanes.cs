using Autodesk.Revit.DB;

namespace EvmeVik.WorkshopDrawings.Model
{
    /// <summary>
    /// The four planes that bound an element or a placement area in a view.
    /// </summary>
    public class FourBoundingPlanes
    {
        public Plane Left { get; set; }
        public Plane Right { get; set; }
        public Plane Top { get; set; }
        public Plane Bottom { get; set; }
    }
}
