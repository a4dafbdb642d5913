using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.GeometryAnalyzer.Models
{
    /// <summary>
    /// The outline of an opening on one side: its corners (bottom/top, left/right/centre), centre,
    /// width, height and depth, the directions it is read in, and for round openings the points
    /// along its circle.
    /// </summary>
    public class BoundaryPoints
    {
        public XYZ BLP { get; set; }
        public XYZ BRP { get; set; }
        public XYZ TLP { get; set; }
        public XYZ TRP { get; set; }
        public XYZ BCP { get; set; }
        public XYZ TCP { get; set; }
        public XYZ C { get; set; }
        public double W { get; set; }
        public double H { get; set; }
        public double Depth { get; set; }
        public XYZ LeftToRightV { get; set; }
        public XYZ BottomToTop { get; set; }
        public List<XYZ> TessalatedPoints { get; set; }

        /// <summary>
        /// The corner and centre points that are set, then the tessellated points.
        /// </summary>
        public List<XYZ> AllPoints
        {
            get
            {
                var points = new List<XYZ> { BLP, BRP, TLP, TRP, BCP, TCP, C }.Where(p => p != null).ToList();
                if (TessalatedPoints != null)
                    points.AddRange(TessalatedPoints.Where(p => p != null));
                return points;
            }
        }

        /// <summary>
        /// A copy with every point moved by the transform and the directions turned by it.
        /// </summary>
        public BoundaryPoints CreateOffseted(Transform transform)
        {
            XYZ P(XYZ p) => p == null ? null : transform.OfPoint(p);
            XYZ V(XYZ v) => v == null ? null : transform.OfVector(v);
            return new BoundaryPoints
            {
                BLP = P(BLP), BRP = P(BRP), TLP = P(TLP), TRP = P(TRP), BCP = P(BCP), TCP = P(TCP), C = P(C),
                W = W, H = H, Depth = Depth,
                LeftToRightV = V(LeftToRightV), BottomToTop = V(BottomToTop),
                TessalatedPoints = TessalatedPoints?.Select(P).ToList()
            };
        }
    }
}
