/*
 * Gathers, from several existing openings, all the data needed to place one joined opening. The
 * factory gives every provider the same document manager, and only the boundary points provider
 * uses the width and height provider. Provide runs the steps in a fixed order: initial join info,
 * then boundary points for each pair, then the insertion plane, then the width and height vectors,
 * then the joined boundary. Each step writes into the same JoinOpeningInsertionData object, and
 * later steps receive that object, so the order matters. A null or empty result at any step, or an
 * exception, makes the whole call return null.
 */
using EvmeVik.ElementUtils;
using EvmeVik.Geometry;
using EvmeVik.Repository.Data.Factory.Interfaces;
using EvmeVik.Repository.Data.StorageClasses;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.InsertionPlaneProvider;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.OpeningBoundary.WHforJoinProvider;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData
{
    public class InsertionInfoProviderFactory : IFactory<IJoinedOpeningsInsertionInfoProvider>
    {
        private CoBimCoreManager _docH;
        public InsertionInfoProviderFactory(CoBimCoreManager docH)
        {
            _docH = docH;
        }
        public IJoinedOpeningsInsertionInfoProvider Construct()
        {
            // Gives the orientation of each individual opening to the boundary points provider,
            // which is the only component here that uses it.
            IOpeningWhProvider openingWhProvider = new OpeningWhProvider(_docH);
            return new InsertionInfoProvider(
                _docH,
                new InitialJoinInfoProvider(_docH),
                new OpeningBoundaryPointsProvider(_docH, openingWhProvider),
                new ChainedPlaneProviderFactory(_docH).Construct(),
                new ConnectedBoudaryWHVectorsProvider(_docH),
                new ConnectedBoundaryProviders.ChainedJoinedBoundaryProviderFactory(_docH).Construct());
        }
    }

    public class InsertionInfoProvider : IJoinedOpeningsInsertionInfoProvider
    {
        private CoBimCoreManager _docH;
        private IInitialJoinInfoProvider _initialInfoProvider;

        private IOpeningBoundaryPointsProvider _openingBoundaryPointsProvider;
        private IInsertionPlaneProvider _planeProvider;
        private IConnectedBoudaryWHVectorsProvider _connectedBoudaryWHProvider;
        private ConnectedBoundaryProviders.IJoinedBoundaryPointsProviderFactory _connectedBoudaryProvider;

        public InsertionInfoProvider(
            CoBimCoreManager docH,
            IInitialJoinInfoProvider initialInfoProvider,
            IOpeningBoundaryPointsProvider openingBoundaryPointsProvider,
            IInsertionPlaneProvider planeProvider,
            IConnectedBoudaryWHVectorsProvider connectedBoudaryWHProvider,
            ConnectedBoundaryProviders.IJoinedBoundaryPointsProviderFactory connectedBoudaryProvider)
        {
            _docH = docH;
            _initialInfoProvider = initialInfoProvider;
            _openingBoundaryPointsProvider = openingBoundaryPointsProvider;
            _planeProvider = planeProvider;
            _connectedBoudaryWHProvider = connectedBoudaryWHProvider;
            _connectedBoudaryProvider = connectedBoudaryProvider;
        }

        /// <summary>
        /// Returns the filled insertion data only when every step produces a value; any partial
        /// result is dropped and null is returned.
        /// </summary>
        public JoinOpeningInsertionData Provide(List<ElementPair> elementPairs)
        {
            try
            {
                JoinOpeningInsertionData resultInfo = _initialInfoProvider.Provide(elementPairs);

                if (resultInfo != null)
                {
                    // Stored on resultInfo before the plane provider runs, because the plane,
                    // vector and boundary providers all receive this same object.
                    resultInfo.OpeningsBoundaryPoints = CollectBoundaryPoints(elementPairs);
                    // If no pair produced boundary points, there is nothing to build a plane from,
                    // so the chain stops here.
                    if (!resultInfo.OpeningsBoundaryPoints.IsNullOrEmptyIList())
                    {
                        resultInfo.InsertionPlane = _planeProvider.Provide(resultInfo);
                        if (resultInfo.InsertionPlane != null)
                        {
                            resultInfo.WHVectors = _connectedBoudaryWHProvider.Provide(resultInfo);
                            if (resultInfo.WHVectors != null)
                            {
                                resultInfo.Boundary = _connectedBoudaryProvider.Provide(resultInfo);
                                if (resultInfo.Boundary != null)
                                {                                    
                                    return resultInfo;
                                }
                            }
                        }
                    }
                }
            
                
            }
            catch (Exception ex) 
            {

            }
            
            return null;
        }

        /// <summary>
        /// Pairs whose provider result is null are skipped, so the list can be shorter than the
        /// input. For example, three pairs with one null result give two entries, and an empty
        /// input gives an empty list.
        /// </summary>
        private List<OpeningBoundaryPoints> CollectBoundaryPoints(List<ElementPair> elementPairs)
        {
            List<OpeningBoundaryPoints> result = new List<OpeningBoundaryPoints>();
            foreach (ElementPair elementPair in elementPairs)
            {
                OpeningBoundaryPoints openingPoints = _openingBoundaryPointsProvider.Provide(elementPair);
                if (openingPoints != null)
                {
                    result.Add(openingPoints);
                }
            }
            return result;
        }
    }
}
