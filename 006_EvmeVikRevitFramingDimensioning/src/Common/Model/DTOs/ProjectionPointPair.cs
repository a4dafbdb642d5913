using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.Common.Model.DTOs
{
    /// <summary>
    /// A point and its projection.
    /// </summary>
    public class ProjectionPointPair
    {
        public XYZ Original { get; set; }

        public XYZ Projected { get; set; }
    }
}
