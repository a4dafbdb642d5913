/*
 * Chooses a boundary-points provider for joined openings by walking a chain of links. Each link
 * holds a predicate, a provider and an optional next link. The factory wires two links: the first
 * handles walls whose location curve is an arc, and the last takes every other case.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Geometry;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndForms;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Placement;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.InsertionPlaneProvider;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.Repository.Data.Factory.Interfaces;
using Autodesk.Revit.DB;
using System;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.ConnectedBoundaryProviders
{
    public class JoinedBoundaryPointsChainProvider : IJoinedBoundaryPointsProviderFactory
    {
        public Func<JoinOpeningInsertionData, bool> Predicate { get; set; }
        public IJoinedBoundaryPointsProviderFactory ValueProvider { get; set; }
        public IJoinedBoundaryPointsProviderFactory NextValueProvider { get; set; }

        /// <summary>
        /// The first link whose predicate returns true answers, and a null predicate counts as
        /// false. Once a predicate matches, that provider's result is returned even if it is null,
        /// so later links are not tried. With no match and no next link, the result is null.
        /// </summary>
        public BoundaryPoints Provide(JoinOpeningInsertionData item)
        {
            if (Predicate != null && Predicate(item))
            {
                return ValueProvider.Provide(item);
            }
            else if (NextValueProvider != null)
            {
                return NextValueProvider.Provide(item);
            }
            return null;
        }
    }

    public class ChainedJoinedBoundaryProviderFactory : IFactory<IJoinedBoundaryPointsProviderFactory>
    {
        private CoBimCoreManager _docH;

        public ChainedJoinedBoundaryProviderFactory(CoBimCoreManager docH)
        {
            _docH = docH;
        }

        public IJoinedBoundaryPointsProviderFactory Construct()
        {
            return new JoinedBoundaryPointsChainProvider
            {
                Predicate = (item) => { 
                    // Both checks must hold: the host must be a wall, and its location curve must
                    // be an arc.
                    return item.Host.E is Wall &&
                        item.Host.E.GetLocationCurveCurve() is Arc;
                },
                ValueProvider = new ArcWallJoinedBoundaryProvider(_docH),
                NextValueProvider = new JoinedBoundaryPointsChainProvider
                {
                    Predicate = (item) => {
                        // Always true, so this last link handles every item the arc check rejects.
                        // It has no next link.
                        return true;
                    },
                    ValueProvider = new PlanarJoinedBoundaryProvider(_docH)
                }
            };
        }
    }
}
