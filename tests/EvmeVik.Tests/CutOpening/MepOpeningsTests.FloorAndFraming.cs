using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.ElementExtentions;
using EvmeVik.ElementUtils.StorageClasses;
using EvmeVik.Revit.CutOpeningPro;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Dimensions;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using Xunit;

namespace EvmeVik.Tests.CutOpening
{
    /// <summary>
    /// The pair's own insertion (InsertUpdatePair on an added pair) of an opening in the floor.
    /// </summary>
    public partial class MepOpeningsTests
    {
        /// <summary>The floor pair of the element, filled as the parser fills it, to be added.</summary>
        private (CoBimCoreManager, ElementPair) FloorPairToAdd(int cuttingId)
        {
            var coCore = new CoBimCoreManager(_uiApp, false);
            DocumentInfo docInfo = coCore.DocH.AllDocumentsInfo[0];
            var pairs = new List<ElementPair> { new ElementPair(El(cuttingId), docInfo, El(12), docInfo) };
            coCore.BimParser.CollectElementsForElementPairs(pairs, false);
            ElementPair pair = coCore.BimParser.PairInfoFiller.Provide(pairs[0]);
            pair.PairStateType = ElementChangeType.Add;
            coCore.DocH.StartTransaction("insert");
            return (coCore, pair);
        }

        private static FamilyInstance Insert(CoBimCoreManager coCore, ElementPair pair)
        {
            var result = ElementChangeTypeResult.None;
            Assert.True(pair.InsertUpdatePair(coCore, false, ref result, false));
            return (FamilyInstance)pair.oElement;
        }

        /// <summary>
        /// An exported opening is placed again at its stored point and size, even where its pipe
        /// now reaches only the floor's top face.
        /// </summary>
        [Fact]
        public void AnExportedFloorOpeningWhosePipeReachesOnlyTheTopFaceIsPlacedAtItsStoredPoint()
        {
            ((LocationCurve)El(25).Location).Curve = Line.CreateBound(new XYZ(25, 5, 11.5), new XYZ(25, 5, 15));
            var (coCore, pair) = FloorPairToAdd(25);
            pair.OpeningStatus = OpeningType.Exported;
            pair.InsertedPoint = new XYZPoint(new XYZ(25, 5, 10));
            pair.InsertedDimentions = new DimensionsInfo { HeightOrOuterDiameter = 0.33 };

            FamilyInstance opening = Insert(coCore, pair);

            Assert.True(((LocationPoint)opening.Location).Point.IsAlmostEqualTo(new XYZ(25, 5, 10)));
            Assert.Equal(0.33, opening.LookupParameter("D").AsDouble(), 3);
        }

        /// <summary>
        /// A round opening chosen for a rectangular duct (1.64 by 0.98) through the floor covers
        /// the duct: its diameter is the duct's diagonal.
        /// </summary>
        [Fact]
        public void ARoundFloorOpeningForARectangularDuctCoversItsDiagonal()
        {
            var (coCore, pair) = FloorPairToAdd(40);
            pair.CurrentElementForm = OpeningShape.Round;

            FamilyInstance opening = Insert(coCore, pair);

            Assert.Equal(System.Math.Sqrt(1.64 * 1.64 + 0.98 * 0.98), opening.LookupParameter("D").AsDouble(), 3);
        }
    }
}
