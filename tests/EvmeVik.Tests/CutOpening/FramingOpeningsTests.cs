using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.CutOpeningPro;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using Xunit;

namespace EvmeVik.Tests.CutOpening
{
    /// <summary>
    /// The pair's own insertion (InsertUpdatePair on an added pair) of an opening in structural
    /// framing: a beam 1 ft wide along X, its top at 10, and a pipe crossing it level along Y.
    /// </summary>
    [Collection(nameof(WinFormsCollection))]
    public class FramingOpeningsTests : IDisposable
    {
        private const string Model = @"<model title='Framing' units='METRIC'>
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
</model>";

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;
        private readonly UIApplication _uiApp;

        public FramingOpeningsTests()
        {
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            File.WriteAllText(path, Model);
            _doc = TestModels.Load(path);
            _uiApp = new UIApplication(_doc.Application);
            typeof(UIApplication).GetProperty("ActiveUIDocument").SetValue(_uiApp, new UIDocument(_doc));
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// The round opening sits where the pipe enters the beam, as deep as the beam is wide and
        /// as wide as the pipe.
        /// </summary>
        [Fact]
        public void APipeAcrossABeamGetsItsOpeningOnTheEntryFaceAsDeepAsTheBeam()
        {
            var coCore = new CoBimCoreManager(_uiApp, false);
            DocumentInfo docInfo = coCore.DocH.AllDocumentsInfo[0];
            ElementPair pair = coCore.BimParser.PairInfoFiller.Provide(new ElementPair(_doc.GetElement(new ElementId(20)), docInfo, _doc.GetElement(new ElementId(10)), docInfo));
            pair.PairStateType = ElementChangeType.Add;
            coCore.DocH.StartTransaction("insert");
            var result = ElementChangeTypeResult.None;

            Assert.True(pair.InsertUpdatePair(coCore, false, ref result, false));

            var opening = (FamilyInstance)pair.oElement;
            Assert.True(((LocationPoint)opening.Location).Point.IsAlmostEqualTo(new XYZ(5, -0.5, 9.5)));
            Assert.Equal(1, opening.LookupParameter("Depth").AsDouble(), 3);
            Assert.Equal(0.33, opening.LookupParameter("D").AsDouble(), 3);
        }
    }
}
