using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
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
    /// The pair's own insertion (InsertUpdatePair on an added pair) of an opening in the floor or
    /// in structural framing.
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

        /// <summary>
        /// A beam 1 ft wide along X, its top at 10, and a pipe crossing it level along Y: the round
        /// opening sits where the pipe enters the beam, as deep as the beam is wide and as wide as
        /// the pipe.
        /// </summary>
        [Fact]
        public void APipeAcrossABeamGetsItsOpeningOnTheEntryFaceAsDeepAsTheBeam()
        {
            string path = System.IO.Path.Combine(_folder, "beam.xml");
            System.IO.File.WriteAllText(path, @"<model title='Framing' units='METRIC'>
  <element class='Level' id='1' name='Level 1' category='OST_Levels' elevation='0' />
  <element class='View' id='3' name='Level 1' category='OST_Views' viewType='FloorPlan' active='true' />
  <element class='FamilyInstance' id='10' name='Beam' category='OST_StructuralFraming'>
    <curve from='0 0 10' to='20 0 10' />
    <box min='0 -0.5 9' max='20 0.5 10' />
  </element>
  <element class='Pipe' id='20' name='Pipe' category='OST_PipeCurves'>
    <curve from='5 -5 9.5' to='5 5 9.5' />
    <box min='4.835 -5 9.335' max='5.165 5 9.665' />
    <param builtin='RBS_PIPE_OUTER_DIAMETER' name='Outside Diameter' storage='Double' spec='spec:Length'>0.33</param>
    <param builtin='RBS_PIPE_INNER_DIAM_PARAM' name='Inside Diameter' storage='Double' spec='spec:Length'>0.3</param>
  </element>
  <element class='Family' id='32' name='M_Round Face Opening' category='OST_GenericModel' />
  <element class='FamilySymbol' id='33' name='Round Face Opening' category='OST_GenericModel' family='32' size='1 0.656 1'>
    <param name='D' storage='Double' spec='spec:Length' instance='true'>1</param>
    <param name='Depth' storage='Double' spec='spec:Length' instance='true'>0.656</param>
  </element>
</model>");
            Document beams = TestModels.Load(path);
            var uiApp = new UIApplication(beams.Application);
            typeof(UIApplication).GetProperty("ActiveUIDocument").SetValue(uiApp, new UIDocument(beams));
            var coCore = new CoBimCoreManager(uiApp, false);
            DocumentInfo docInfo = coCore.DocH.AllDocumentsInfo[0];
            ElementPair pair = coCore.BimParser.PairInfoFiller.Provide(new ElementPair(beams.GetElement(new ElementId(20)), docInfo, beams.GetElement(new ElementId(10)), docInfo));
            pair.PairStateType = ElementChangeType.Add;
            coCore.DocH.StartTransaction("insert");

            FamilyInstance opening = Insert(coCore, pair);

            Assert.True(((LocationPoint)opening.Location).Point.IsAlmostEqualTo(new XYZ(5, -0.5, 9.5)));
            Assert.Equal(1, opening.LookupParameter("Depth").AsDouble(), 3);
            Assert.Equal(0.33, opening.LookupParameter("D").AsDouble(), 3);
        }
    }
}
