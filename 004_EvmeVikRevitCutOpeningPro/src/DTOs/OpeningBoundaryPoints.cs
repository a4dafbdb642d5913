/*
 * Links an element pair to the boundary points on the insertion side and the opposite side of an
 * opening, and exposes both sets of points as one list.
 */
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace EvmeVik.Revit.CutOpeningPro.DTOs
{
    public class OpeningBoundaryPoints
    {
        public ElementPair Pair { get; set; }
        public BoundaryPoints InsertionSide { get; set; }
        public BoundaryPoints OpositeSide { get; set; }

        /// <summary>
        /// Builds a new list on each read, with insertion-side points first; a null side or an
        /// empty point list is skipped, so the result can be empty but is never null.
        /// </summary>
        public List<XYZ> AllPoints 
        { 
            get
            {
                List<XYZ> points = new List<XYZ>();
                if (!CollectionUtils.IsNullOrEmptyIList(InsertionSide?.AllPoints))
                {
                    points.AddRange(InsertionSide.AllPoints);
                }
                if (!CollectionUtils.IsNullOrEmptyIList(OpositeSide?.AllPoints))
                {
                    points.AddRange(OpositeSide.AllPoints);
                }
                return points;
            } 
        }
    }
}
