/*
 * Tests the fire-damper helpers against a small XML model. The helpers under test find the element
 * types that can host openings, group damper types by duct shape, and walk from a damper's
 * connectors to the ducts on either side. xUnit creates a class instance per test, so each test
 * writes the model to its own temp folder and loads it through TestModels in the constructor;
 * Dispose removes the folder. Assertions compare element ids taken from the model text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.MepUtils;
using EvmeVik.Revit.CutOpeningPro.DampersUtils;
using Xunit;

namespace EvmeVik.Tests.CutOpening
{
    /// <summary>
    /// What the fire damper jobs rest on, on a small model: a wall type, a curtain wall type and a
    /// floor type; a round and a rectangular damper type; a round duct line along X at height 3
    /// with a damper (5 to 5.5) and a transition fitting (5.5 to 6) between its two ducts.
    /// </summary>
    public class DampersMappingTests : IDisposable
    {
        /// <summary>
        /// Wall type 11 is the only one of kind Curtain. Duct 40 ends at x=5 and duct 42 starts at
        /// x=6; damper 41 and fitting 43 fill the gap between them. Damper 44 at x=20 lies past the
        /// end of duct 42, which stops at x=10.
        /// </summary>
        private const string Model = @"<model title='Dampers'>
  <element class='WallType' id='10' name='Generic 200' category='OST_Walls' kind='Basic' />
  <element class='WallType' id='11' name='Glazing' category='OST_Walls' kind='Curtain' />
  <element class='HostObjAttributes' id='12' name='Slab 250' category='OST_Floors' />
  <element class='Wall' id='20' name='Wall' category='OST_Walls' type='10'><curve from='5.2 -5 0' to='5.2 5 0' /></element>
  <element class='Family' id='30' name='Fire Damper Round' category='OST_DuctAccessory' />
  <element class='FamilySymbol' id='31' name='D200' category='OST_DuctAccessory' family='30' size='0.5 0.7 0.7'>
    <param builtin='RBS_CURVE_DIAMETER_PARAM' storage='Double'>0.66</param>
  </element>
  <element class='Family' id='32' name='Fire Damper Rectangular' category='OST_DuctAccessory' />
  <element class='FamilySymbol' id='33' name='400x200' category='OST_DuctAccessory' family='32' size='0.5 1.4 0.7'>
    <param builtin='RBS_CURVE_WIDTH_PARAM' storage='Double'>1.31</param>
  </element>
  <element class='FamilySymbol' id='34' name='Transition' category='OST_DuctFitting' size='0.5 0.7 0.7' />
  <element class='Duct' id='40' name='Duct' category='OST_DuctCurves'><curve from='0 0 3' to='5 0 3' /></element>
  <element class='FamilyInstance' id='41' name='D200' category='OST_DuctAccessory' type='31'><point at='5.25 0 3' hand='1 0 0' facing='0 1 0' /></element>
  <element class='FamilyInstance' id='43' name='Transition' category='OST_DuctFitting' type='34'><point at='5.75 0 3' hand='1 0 0' facing='0 1 0' /></element>
  <element class='Duct' id='42' name='Duct' category='OST_DuctCurves'><curve from='6 0 3' to='10 0 3' /></element>
  <element class='FamilyInstance' id='44' name='D200' category='OST_DuctAccessory' type='31'><point at='20 0 3' hand='1 0 0' facing='0 1 0' /></element>
</model>";

        /// <summary>
        /// A new GUID per instance keeps tests that run side by side from sharing one model file.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;

        public DampersMappingTests()
        {
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            File.WriteAllText(path, Model);
            _doc = TestModels.Load(path);
        }

        public void Dispose()
        {
            // The recursive delete also removes model.xml, which the constructor wrote.
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Looks up a model element by the integer id given in the XML.
        /// </summary>
        private Element El(int id) => _doc.GetElement(new ElementId(id));

        [Fact]
        public void MappingGridHasTheHostingTypesAsRowsAndADamperColumnPerDuctShape()
        {
            List<Element> hostingTypes = ElementTypeCollector.GetValidHostingElementTypesFromAllDocuments(_doc);
            Dictionary<ConnectorProfileType, List<Element>> columns = DamperUtils.GroupDampersByShape(DamperUtils.GetDamperElementTypes(_doc));

            // Type 11, the curtain wall type, is expected to be left out. The ids are sorted
            // before comparing because the collector's order is not part of what is tested.
            Assert.Equal(new[] { 10, 12 }, hostingTypes.Select(x => x.Id.IntegerValue).OrderBy(x => x));
            Assert.Equal(new[] { 31 }, columns[ConnectorProfileType.Round].Select(x => x.Id.IntegerValue));
            Assert.Equal(new[] { 33 }, columns[ConnectorProfileType.Rectangular].Select(x => x.Id.IntegerValue));
        }

        [Fact]
        public void DamperReachesTheDuctsOnBothSidesOverFittings()
        {
            List<MEPCurve> ducts = DamperUtils.GetStartAndEndMepCurvesForElementWith2Connectors(El(41));
            // Damper 41 is centred at 5.25 and is 0.5 long along X, so its connectors sit at 5 and
            // 5.5. The one at 5.5 faces fitting 43.
            Connector downstream = ConnectorUtils.GetConnectors(El(41)).Single(x => x.Origin.IsAlmostEqualTo(new XYZ(5.5, 0, 3)));

            Assert.Equal(new[] { 40, 42 }, ducts.Select(x => x.Id.IntegerValue));
            // Starting from that connector, the walk lists fitting 43 first and then reaches duct
            // 42.
            Assert.Equal(new[] { 43, 42 }, DamperUtils.GetMepCurveAndIntermediateFittingForConnector(downstream).Select(x => x.Id.IntegerValue));
            // Damper 44 touches no duct, so the result is an empty list, not null.
            Assert.Empty(DamperUtils.GetStartAndEndMepCurvesForElementWith2Connectors(El(44)));
        }
    }
}
