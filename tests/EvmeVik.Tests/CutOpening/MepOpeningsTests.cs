/*
 * Shared setup and the remaining tests of the MEP openings suite. Each test instance writes the
 * XML model below into its own temporary folder, loads it through TestModels, and builds a
 * UIApplication whose active document is that model; Dispose deletes the folder again.
 * InsertFromReport chains the reader's save and the insert/modify job, so the revision, new host,
 * delete-all and cut offset tests start from one stored opening for duct 20 in wall 11. The other
 * tests call single pieces directly: pair merging, grouping by host and offset, the family library
 * fallback, and the inserter on a duct that misses the wall. All of them share WinFormsCollection,
 * so xUnit runs them one after another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.CutOpeningPro;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion;
using EvmeVik.Utilities;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.Forms.InsertModifyOpenings;
using EvmeVik.Revit.CutOpeningPro.Models.Collections;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using Xunit;

namespace EvmeVik.Tests.CutOpening
{
    [Collection(nameof(WinFormsCollection))]
    public partial class MepOpeningsTests : IDisposable
    {
        /// <summary>
        /// Wall 11 runs along X from 0 to 30 and is 0.656 thick (y from -0.328 to 0.328), so its
        /// faces are at y ±0.328, where the duct openings are expected. Ducts 20 and 22 cross it
        /// along Y at x 10 and 12, while duct 24 runs parallel at y 3 and never enters it. Floor 12
        /// spans z 9 to 10 and is crossed by the vertical pipes 23 (with fabrication sizes) and 25
        /// and by the vertical duct 40. Each box follows its size, e.g. a width of 1.64 gives 10 ±
        /// 0.82, which is 9.18 to 10.82.
        /// </summary>
        private static readonly string Model = @"<model title='Mep' units='METRIC'>
  <element class='Level' id='1' name='Level 1' category='OST_Levels' elevation='0' />
  <element class='View' id='3' name='Level 1' category='OST_Views' viewType='FloorPlan' active='true' />
  <element class='WallType' id='10' name='Generic - 200mm' category='OST_Walls' kind='Basic' />
  <element class='Wall' id='11' name='Generic - 200mm' category='OST_Walls' type='10'>
    <curve from='0 0 0' to='30 0 0' />
    <box min='0 -0.328 0' max='30 0.328 10' />
    <param builtin='SCHEDULE_LEVEL_PARAM' name='Base Constraint' storage='ElementId'>1</param>
  </element>
  <element class='ElementType' id='15' name='Supply Air' />
" + Duct(20, "10 -10 5", "10 10 5", "9.18 -10 4.51", "10.82 10 5.49", true) + Duct(22, "12 -10 5", "12 10 5", "11.18 -10 4.51", "12.82 10 5.49", true)
            + Duct(24, "0 3 5", "30 3 5", "0 2.18 4.51", "30 3.82 5.49", false) + @"
  <element class='Floor' id='12' name='Generic 300mm' category='OST_Floors'>
    <box min='-5 -15 9.0' max='35 15 10' />
    <param builtin='SCHEDULE_LEVEL_PARAM' name='Level' storage='ElementId'>1</param>
  </element>
  <element class='Pipe' id='23' name='Pipe' category='OST_PipeCurves'>
    <curve from='20 5 5' to='20 5 15' />
    <box min='19.835 4.835 5' max='20.165 5.165 15' />
    <param builtin='RBS_PIPE_OUTER_DIAMETER' name='Outside Diameter' storage='Double' spec='spec:Length'>0.33</param>
    <param builtin='RBS_PIPE_INNER_DIAM_PARAM' name='Inside Diameter' storage='Double' spec='spec:Length'>0.3</param>
    <param builtin='FABRICATION_PART_WIDTH' name='Width' storage='Double' spec='spec:Length'>0.33</param>
    <param builtin='FABRICATION_PART_HEIGHT' name='Height' storage='Double' spec='spec:Length'>0.33</param>
  </element>
  <element class='Pipe' id='25' name='Pipe' category='OST_PipeCurves'>
    <curve from='25 5 5' to='25 5 15' />
    <box min='24.835 4.835 5' max='25.165 5.165 15' />
    <param builtin='RBS_PIPE_OUTER_DIAMETER' name='Outside Diameter' storage='Double' spec='spec:Length'>0.33</param>
    <param builtin='RBS_PIPE_INNER_DIAM_PARAM' name='Inside Diameter' storage='Double' spec='spec:Length'>0.3</param>
  </element>
  <element class='Duct' id='40' name='Rectangular Duct' category='OST_DuctCurves'>
    <curve from='15 5 5' to='15 5 15' />
    <box min='14.18 4.51 5' max='15.82 5.49 15' />
    <param builtin='RBS_CURVE_WIDTH_PARAM' name='Width' storage='Double' spec='spec:Length'>1.64</param>
    <param builtin='RBS_CURVE_HEIGHT_PARAM' name='Height' storage='Double' spec='spec:Length'>0.98</param>
    <param builtin='RBS_DUCT_WALL_THICKNESS' name='Wall Thickness' storage='Double' spec='spec:Length'>0.01</param>
  </element>
  <element class='Family' id='30' name='M_Rectangular Face Opening' category='OST_GenericModel' />
  <element class='Family' id='32' name='M_Round Face Opening' category='OST_GenericModel' />
  <element class='FamilySymbol' id='33' name='Round Face Opening' category='OST_GenericModel' family='32' size='1 0.656 1'>
    <param name='D' storage='Double' spec='spec:Length' instance='true'>1</param>
    <param name='Depth' storage='Double' spec='spec:Length' instance='true'>0.656</param>
  </element>
  <element class='FamilySymbol' id='31' name='Rectangular Face Opening' category='OST_GenericModel' family='30' size='1 0.656 1'>
    <param name='b' storage='Double' spec='spec:Length' instance='true'>1</param>
    <param name='h' storage='Double' spec='spec:Length' instance='true'>1</param>
    <param name='Depth' storage='Double' spec='spec:Length' instance='true'>0.656</param>
    <param name='Cut Offset' storage='Double' spec='spec:Length' instance='true'>0</param>
  </element>
</model>";

        /// <summary>A rectangular duct 1.64 by 0.98 along the line, in the Supply Air system when asked.</summary>
        private static string Duct(int id, string from, string to, string min, string max, bool supplyAir) =>
            $"  <element class='Duct' id='{id}' name='Rectangular Duct' category='OST_DuctCurves'><curve from='{from}' to='{to}' /><box min='{min}' max='{max}' />" +
            "<param builtin='RBS_CURVE_WIDTH_PARAM' name='Width' storage='Double' spec='spec:Length'>1.64</param>" +
            "<param builtin='RBS_CURVE_HEIGHT_PARAM' name='Height' storage='Double' spec='spec:Length'>0.98</param>" +
            "<param builtin='RBS_DUCT_WALL_THICKNESS' name='Wall Thickness' storage='Double' spec='spec:Length'>0.01</param>" +
            (supplyAir ? "<param builtin='RBS_DUCT_SYSTEM_TYPE_PARAM' name='System Type' storage='ElementId'>15</param>" : "") + "</element>\n";

        /// <summary>
        /// A new GUID folder per instance keeps each test's model, reports, config and library
        /// apart, since xUnit builds a fresh instance for every test.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;
        private readonly UIApplication _uiApp;

        public MepOpeningsTests()
        {
            // The folder must exist before the model file, the reports and the family config are
            // written into it.
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            File.WriteAllText(path, Model);
            _doc = TestModels.Load(path);
            _uiApp = new UIApplication(_doc.Application);
            // Set through reflection so that job code reading the active UI document finds this
            // model.
            typeof(UIApplication).GetProperty("ActiveUIDocument").SetValue(_uiApp, new UIDocument(_doc));
        }

        public void Dispose()
        {
            // Recursive, because tests leave reports, a config and a library subfolder behind.
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Ids are those of the XML model, e.g. El(20) is the first duct and El(11) the wall.
        /// </summary>
        private Element El(int id) => _doc.GetElement(new ElementId(id));

        /// <summary>
        /// The insert/modify job on the report the read elements job saves for the pair: the
        /// form's own insert places the opening and stores it with the pair.
        /// </summary>
        private (CoBimCoreManager, ElementPair) InsertFromReport(int ductId, int hostId = 11)
        {
            // The reader saves the report for the single pair, and the form's OK then inserts its
            // opening.
            var manager = InsertModifyFromReport(SaveReaderReport((ductId, hostId)));
            // The model data is taken before the form is disposed, because it is reached through
            // the form.
            var modelData = manager.formInsertModify.bidData.COData;
            ((IDisposable)manager.formInsertModify).Dispose();
            // Single fails the test if the insert stored no pair, or more than one, for this duct.
            return (modelData.CoCore, modelData.InsertedPairs.Single(x => x.CuttingElement.Id == ductId));
        }

        /// <summary>
        /// The revision job's model data: the stored opening is found unchanged while its duct
        /// stays, and with the change of its duct's position once the duct moves.
        /// </summary>
        [Fact]
        public void RevisionFindsTheStoredOpeningsAndTheirChanges()
        {
            // ReadModelData(true) reads the stored pairs as the revision does; nothing has moved
            // yet, so the pair reports no change.
            InsertFromReport(20);
            Assert.Equal(ElementChangeType.None, Assert.Single(new InsertModifyOpeningsShowManger(_uiApp, null, "").ReadModelData(true).InsertedPairs).PairStateType);

            ((LocationCurve)El(20).Location).Curve = Line.CreateBound(new XYZ(12, -10, 5), new XYZ(12, 10, 5));
            // Duct 20 was moved from x 10 to x 12, and a fresh manager reads the stored pair
            // against the moved duct.
            var modelData = new InsertModifyOpeningsShowManger(_uiApp, null, "").ReadModelData(true);

            Assert.Equal(WorkMode.Revision, modelData.Mode);
            Assert.Equal(ElementChangeType.CuttingElementChangedPosition, Assert.Single(modelData.InsertedPairs).PairStateType);
        }

        /// <summary>
        /// An opening the user has put on another host (the floor): the revision's update stores
        /// that host with the pair, as the next session reads it.
        /// </summary>
        [Fact]
        public void TheRevisionStoresTheNewHostOfAnOpening()
        {
            // The opening is inserted in wall 11; OwnerId is then set to floor 12 so that it
            // reports the floor as its host.
            Element opening = InsertFromReport(20).Item2.oElement;
            // Revit's Pick New Host, which the stand-in lacks.
            typeof(Element).GetProperty("OwnerId", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(opening, new ElementId(12));
            var revision = new InsertModifyOpeningsShowManger(_uiApp, null, "");
            // The true argument builds the form in revision mode, over the stored pairs rather
            // than a report.
            Assert.True(revision.InitFormData(EvmeVik.Revit.CutOpeningPro.Persistance.MepOpeningFamilies.SelectedOpeningFamilyNames.OpenConfig(_folder, DisplayUnit.METRIC), _folder, true));
            Proceed(revision);

            // The pairs are read from the reopened document, so the assert checks what was written
            // into the model rather than the in-memory pair.
            ElementPair stored = Assert.Single(ElementPairCollection.ReadElementPairCollectionForDocument(TestModels.Reopen(_doc)));
            Assert.Equal(El(12).UniqueId, stored.HostElement.GUID);
        }

        /// <summary>
        /// The delete-all job through Core, its question answered Yes: the stored pairs' openings
        /// are deleted, then the stored pair data.
        /// </summary>
        [Fact]
        public void DeleteAllOpeningsRemovesTheOpeningsAndTheStoredPairs()
        {
            var pair = InsertFromReport(20).Item2;

            // The confirmation box is answered with Yes; returning true ends that tick, so the
            // driver does not also close it.
            using (new OpenFormsDriver(box => { box.DialogResult = System.Windows.Forms.DialogResult.Yes; return true; }))
            {
                Assert.Equal(Result.Succeeded, RunCoreJob("DeleteAllOpenings"));
            }

            // The opening element itself is gone from the document.
            Assert.Null(_doc.GetElement(pair.oElement.Id));
            // Either an empty or a missing collection counts as no stored pairs.
            Assert.True(ElementPairCollection.ReadElementPairCollectionForDocument(_doc).IsNullOrEmptyIList());
        }

        /// <summary>
        /// Pairs are matched by PairGuid, and a joined pair also stands for its sub pairs.
        /// </summary>
        [Fact]
        public void PairsAreKnownByTheirPairGuidAndJoinedOnesByTheirSubPairs()
        {
            var a = new ElementPair { PairGuid = "a" };
            var b = new ElementPair { PairGuid = "b" };
            var joined = new ElementPair { PairGuid = "j" };
            joined.SubElementPairs = new List<ElementPair> { a, b };
            var stored = new List<ElementPair> { new ElementPair { PairGuid = "a" }, new ElementPair { PairGuid = "c" } };

            // Afterwards the stored "a" is replaced in place by the given instance, "c", which is
            // not in the update, stays, and "j" is appended. "b" enters only inside "j", not as an
            // entry of its own.
            ElementPairUtils.UpdateElementPairEntries(new List<ElementPair> { a, joined }, ref stored);

            Assert.True(ElementPairUtils.IsEqualOrSubOpening(b, joined));
            // The check is one-way: a sub pair against its joined pair is true, but a joined pair
            // against one of its subs is false.
            Assert.False(ElementPairUtils.IsEqualOrSubOpening(joined, a));
            Assert.Equal(new[] { "a", "c", "j" }, stored.Select(x => x.PairGuid));
            Assert.Same(a, stored[0]);
        }

        /// <summary>
        /// Auto-join by offset groups the openings of one host with the same cut offset; an
        /// opening alone in its group is not joined.
        /// </summary>
        [Fact]
        public void AutoJoinGroupsOpeningsOfAHostWithTheSameCutOffset()
        {
            // Pairs built only from a host GUID and a cut offset, the two keys of the grouping.
            ElementPair P(string host, double offset) => new ElementPair { HostElement = new EvmeVik.Revit.CutOpeningPro.Models.HostElements.HostElement { GUID = host }, CutOffset = offset };
            var pairs = new List<ElementPair> { P("w1", 0.1), P("w1", 0.1), P("w1", 0.2), P("w2", 0.1) };

            var groups = new EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Grouping.OpeningGroupingByHostAndOffsetProvider().Provide(pairs);

            // Only pairs 0 and 1 share both host w1 and offset 0.1. The w1/0.2 pair and the w2/0.1
            // pair are each alone in their group, so no group is made for them and exactly one
            // group is left.
            Assert.Equal(new[] { pairs[0], pairs[1] }, Assert.Single(groups));
        }

        /// <summary>
        /// The opening families offered are the library's; a chosen family the library lacks
        /// gives way to the first one there, and a library without a round family cannot be used.
        /// </summary>
        [Fact]
        public void OpeningFamiliesFallBackToTheLibrarysOnes()
        {
            string library = Path.Combine(_folder, "library");
            Directory.CreateDirectory(library);
            // The files are written empty; the asserted names are the file names without the .rfa
            // extension.
            File.WriteAllText(Path.Combine(library, "My Rectangular.rfa"), "");
            var names = EvmeVik.Revit.CutOpeningPro.Persistance.MepOpeningFamilies.SelectedOpeningFamilyNames.OpenConfig(_folder, DisplayUnit.METRIC);

            // A library holding only a rectangular family is rejected.
            Assert.False(names.ExtractAvailableFamiliesAndCheckSelected(library));
            File.WriteAllText(Path.Combine(library, "My Round.rfa"), "");
            // With a round family present the check passes, and the selected names become the
            // library's.
            Assert.True(names.ExtractAvailableFamiliesAndCheckSelected(library));
            Assert.Equal("My Rectangular", names.RectangularFamilyName);
            Assert.Equal("My Round", names.RoundFamilyName);
        }


        /// <summary>
        /// A duct running beside the wall, not through it, gets no opening: the inserter gives a
        /// result without an instance that says why.
        /// </summary>
        [Fact]
        public void ADuctBesideTheWallGetsNoOpeningAndTheReason()
        {
            var coCore = new CoBimCoreManager(_uiApp, false);
            DocumentInfo docInfo = coCore.DocH.AllDocumentsInfo[0];
            // Duct 24 spans y 2.18 to 3.82, while the wall spans y -0.328 to 0.328, so the two
            // never meet.
            var pairs = new List<ElementPair> { new ElementPair(El(24), docInfo, El(11), docInfo) };
            // The pair is filled the way the parser fills it, as in the floor tests, but its state
            // is not set to Add.
            coCore.BimParser.CollectElementsForElementPairs(pairs, false);
            ElementPair pair = coCore.BimParser.PairInfoFiller.Provide(pairs[0]);
            // The inserter runs inside an open transaction, as it does during the insert job.
            coCore.DocH.StartTransaction("insert");

            // The inserter comes from the factory and is called directly, without any form.
            var result = new OpeningInserterFactory().Construct(coCore).Provide(pair);

            Assert.Null(result.Instance);
            Assert.NotEqual(ExcludeReason.NotExcluded, result.CreationResultExcludeReason);
            // No family instance at all is left in the model, not even a partly placed one.
            Assert.Empty(new FilteredElementCollector(_doc).OfClass(typeof(FamilyInstance)).ToElements());
        }

        /// <summary>
        /// Change detection of the offsets: a cut offset edited on the opening is found as a
        /// change of the cut offset.
        /// </summary>
        [Fact]
        public void RevisionFindsACutOffsetEditedOnTheOpening()
        {
            var pair = InsertFromReport(20).Item2;
            // Revit's API needs an open transaction before a parameter can be set. This one is
            // neither kept nor committed, so the read below runs while it is still open.
            new Transaction(_doc, "edit").Start();
            // The offset is edited on the opening element itself, not on the stored pair.
            pair.oElement.LookupParameter("Cut Offset").Set(0.2);

            var modelData = new InsertModifyOpeningsShowManger(_uiApp, null, "").ReadModelData(true);

            // Because the edit was only on the opening, the read reports it as a cut offset
            // change.
            Assert.Equal(ElementChangeType.ChangeCutOffset, Assert.Single(modelData.InsertedPairs).PairStateType);
        }
    }
}
