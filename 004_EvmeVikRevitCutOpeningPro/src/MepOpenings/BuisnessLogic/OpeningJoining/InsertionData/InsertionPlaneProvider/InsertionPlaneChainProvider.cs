/*
 * Implements one link of a chain of responsibility for insertion planes. When the predicate
 * accepts the join data, this link's own provider supplies the plane. Otherwise the request passes
 * to the next link, and a link with no successor returns null.
 */
using EvmeVik.Geometry;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.OpeningBoundary.InsertionPlaneProvider;
using Autodesk.Revit.DB;
using System;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.InsertionPlaneProvider
{
    public class InsertionPlaneChainProvider :
        IInsertionPlaneProvider
    {
        public Func<JoinOpeningInsertionData, bool> Predicate { get; set; }
        public IInsertionPlaneProvider ValueProvider { get; set; }
        public IInsertionPlaneProvider NextValueProvider { get; set; }

        public Plane Provide(JoinOpeningInsertionData item)
        {
            // A missing predicate counts as a rejection, so such a link only forwards;
            // ValueProvider is required whenever the predicate can return true.
            if (Predicate != null && Predicate.Invoke(item))
            {
                return ValueProvider.Provide(item);
            }
            else if (NextValueProvider != null)
            {
                return NextValueProvider.Provide(item);
            }
            else
            {
                return null;
            }
        }
    }
}
