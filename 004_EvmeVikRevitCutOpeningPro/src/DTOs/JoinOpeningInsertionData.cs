/*
 * Carries the data gathered for placing or revising a joined opening: a family symbol, the
 * placement geometry, the host, the combined boundary, the per-pair boundaries and the pairs
 * involved. Depth checks read Boundary and Pairs from it and may overwrite Boundary.Depth.
 */
using EvmeVik.BimCore.Models.BimElement;
using EvmeVik.ElementExtentions;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.Extentions.InsertElements.InsertElements;
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace EvmeVik.Revit.CutOpeningPro.DTOs
{
    public class JoinOpeningInsertionData
    {
        private List<XYZ> _openingBoundaryPointsPoints;
        public FamilySymbol FS { get; set; }
        public XYZ Point { get; set; }
        public XYZ N { get; set; }
        public Level L { get; set; }
        public Reference FaceReference { get; set; }
        public Face F { get; set; }
        public Plane InsertionPlane { get; set; }
        public ElementAndDocInstance Host { get; set; }
        public BoundaryPoints Boundary { get; set; }
        /// <summary>
        /// Starts as an empty list so entries can be added without a null check; Pairs, by
        /// contrast, stays null until it is assigned.
        /// </summary>
        public List<OpeningBoundaryPoints> OpeningsBoundaryPoints { get; set; } = new List<OpeningBoundaryPoints>();
        public List<ElementPair> Pairs { get; set; }
        public MepCurveWHVectors WHVectors { get; internal set; }
        public DocumentInfo HostDocInfo { get; set; }
    }
}
