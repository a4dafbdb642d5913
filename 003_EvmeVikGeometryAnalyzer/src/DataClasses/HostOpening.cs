using Autodesk.Revit.DB;
using EvmeVik.Geometry;

namespace EvmeVik.GeometryAnalyzer.DataClasses
{
    /// <summary>
    /// An opening standing in its host, read for its outline.
    /// </summary>
    public class HostOpening
    {
        public HostOpening(FamilyInstance opening)
        {
            OpeningOutline = opening?.GetBoundingBox()?.GetOutline();
        }

        /// <summary>
        /// The box the opening fills in the model; null when it has none.
        /// </summary>
        public Outline OpeningOutline { get; }
    }
}
