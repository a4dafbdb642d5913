/*
 * Assembles a two-link chain of insertion-plane providers. Walls whose location curve is an arc go
 * to the arc wall provider. Otherwise, data whose face is planar goes to the planar-face provider.
 * Anything else reaches the end of the chain and gets a null plane.
 */
using EvmeVik.Repository.Data.Factory.Interfaces;
using EvmeVik.GlobalConstants.GlobalConstants.GeometryRelated;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.InsertionPlaneProvider;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.OpeningBoundary.InsertionPlaneProvider;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;


namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.InsertionPlaneProvider
{
    public class ChainedPlaneProviderFactory :
        IFactory<IInsertionPlaneProvider>
    {
        private CoBimCoreManager _docH;
        public ChainedPlaneProviderFactory(CoBimCoreManager docH)
        {
            _docH = docH;
        }

        public IInsertionPlaneProvider Construct()
        {
            // The predicates read only Host.E and F of the join data, so Host must be set before
            // the chain is called; a null F simply fails the planar test.
            return new InsertionPlaneChainProvider
            {
                Predicate = item => item.Host.E is Wall && item.Host.E.GetLocationCurveCurve() is Arc,
                ValueProvider = new ArcWallPlaneProvider(_docH),
                NextValueProvider = new InsertionPlaneChainProvider
                {
                    Predicate = item => item.F is PlanarFace,
                    ValueProvider = new PlaneByPlanarFaceProvider(_docH),
                }
            };
        }
    }
}
