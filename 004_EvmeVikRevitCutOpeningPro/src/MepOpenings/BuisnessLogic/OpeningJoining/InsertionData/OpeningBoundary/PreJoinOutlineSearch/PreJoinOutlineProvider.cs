/*
 * Computes a bounding outline that covers all pairs about to be joined. Boundary points are
 * gathered for each pair through the injected provider, and only the two most distant of them are
 * kept. Every pair's non-empty bounding-box corners are then added before the outline is built. No
 * boundary points, or any exception such as a null pair list, gives null.
 */
using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Geometry;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndForms;
using EvmeVik.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.OpeningBoundary.PreJoinOutlineSearch
{
    public class PreJoinOutlineProvider : IPreJoinOutlineProvider
    {
        private IOpeningBoundaryPointsProvider _pairBoundaryPointsProvider;

        public PreJoinOutlineProvider(IOpeningBoundaryPointsProvider pairBoundaryPointsProvider)
        {
            _pairBoundaryPointsProvider = pairBoundaryPointsProvider;
        }

        public Outline Provide(List<ElementPair> pairs)
        {
            Outline outline = null;
            try
            {
                var points = new List<OpeningBoundaryPoints>();
                foreach (var pair in pairs)
                {
                    // Pairs without boundary points are skipped. A null provider leaves the list
                    // empty, and the result is then null.
                    var ps = _pairBoundaryPointsProvider?.Provide(pair);
                    if (ps != null)
                    {
                        points.Add(ps);
                    }
                }

                if (!points.IsNullOrEmptyIList())
                {
                    // Only the two farthest boundary points enter the outline. For example, two
                    // pairs with box outlines give six points: the far pair plus two corners from
                    // each box.
                    var farPoints = PointUtils.GetMostDistantTwoPoints(points
                        .SelectMany(x => x.AllPoints)
                        .ToList());
                    foreach (var pair in pairs)
                    {
                        var o = pair.BBoxOutline;
                        if (o != null && !o.IsEmpty)
                        {
                            farPoints.Add(o.MinimumPoint);
                            farPoints.Add(o.MaximumPoint);
                        }
                    }
                    outline = BoundingBoxUtils.GetOutlineFromPoints(farPoints
                        .ToArray());
                }
            }
            catch
            {
                outline = null;
            }
            return outline;
        }
    }
}
