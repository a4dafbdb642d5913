/*
 * Carries one host intersection: the entry and opposite points, their faces, the point nearest the
 * cutting element, and the layer type.
 */
using EvmeVik.ElementUtils;
using EvmeVik.GeometryAnalyzer.Models;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers.HostObjectInsertionCalculation
{
    public class IntersectionsResult
    {
        public LayerType Layer { get; set; }

        public XYZ Intersection { get; set; }

        public XYZ IntersectionOposite { get; set; }

        public FaceInfo IntersectionFace { get; set; }

        public FaceInfo IntersectionOpositeFace { get; set; }

        public XYZ IntersectionNearestPoint { get; set; }

        /// <summary>
        /// Defaults to true, so a provider that never sets it reports a full intersection.
        /// </summary>
        public bool FullIntersection { get; set; } = true;
    }
}
