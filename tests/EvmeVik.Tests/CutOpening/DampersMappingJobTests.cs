/*
 * Runs the damper jobs on a small XML model. The constructor writes the model to a fresh temporary
 * folder, loads it, and gives the UI application an active document; Dispose deletes the folder.
 * The first test fills FormDampersConfiguration, presses OK, and reads the mapping back from the
 * document. The second test builds a mapping in memory and writes a duct/wall pair report to the
 * folder. It then lets the show manager read that report, presses the form's agree button, and
 * checks the family instances that were placed and the pair collection stored in the document.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.ElementExtentions;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.CutOpeningPro;
using EvmeVik.Revit.CutOpeningPro.DampersUtils;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Forms.DamperUI;
using EvmeVik.Revit.CutOpeningPro.Models.Collections;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping;
using EvmeVik.Revit.Extentions.BIDGUI.Utils;
using Xunit;

namespace EvmeVik.Tests.CutOpening
{
    /// <summary>
    /// The map damper types job (Core's ConfigureDampersByMappingTypes, which cannot be built yet:
    /// Core waits on 007's smart dimensions) as far as its form: the mapping grid built as Core
    /// builds it, a damper type chosen for a wall type, and OK, on a model with two wall types, a
    /// round and a rectangular damper type, and a round duct through a wall of each type.
    /// </summary>
    [Collection(nameof(WinFormsCollection))]
    public class DampersMappingJobTests : IDisposable
    {
        /// <summary>
        /// Walls 20 and 21 lie on the line x = 5: wall 20 runs from y -5 to 5, wall 21 from y 5 to
        /// 15. The ducts run along x at height 3, at y 0 (duct 40), y 10 (duct 41) and y -3 (duct
        /// 42). So ducts 40 and 42 cross wall 20 at (5, 0, 3) and (5, -3, 3), and duct 41 crosses
        /// wall 21 at (5, 10, 3). D200 carries a diameter parameter and 400x200 a width parameter.
        /// </summary>
        private const string Model = @"<model title='Dampers'>
  <element class='WallType' id='10' name='Generic 200' category='OST_Walls' kind='Basic' />
  <element class='WallType' id='11' name='Partition 100' category='OST_Walls' kind='Basic' />
  <element class='Wall' id='20' name='Wall' category='OST_Walls' type='10'><curve from='5 -5 0' to='5 5 0' /><box min='4.67 -5 0' max='5.33 5 10' /></element>
  <element class='Wall' id='21' name='Wall' category='OST_Walls' type='11'><curve from='5 5 0' to='5 15 0' /><box min='4.84 5 0' max='5.16 15 10' /></element>
  <element class='Duct' id='40' name='Duct' category='OST_DuctCurves'><curve from='0 0 3' to='10 0 3' /><param builtin='RBS_CURVE_DIAMETER_PARAM' storage='Double'>0.66</param></element>
  <element class='Duct' id='41' name='Duct' category='OST_DuctCurves'><curve from='0 10 3' to='10 10 3' /><param builtin='RBS_CURVE_DIAMETER_PARAM' storage='Double'>0.66</param></element>
  <element class='Duct' id='42' name='Duct' category='OST_DuctCurves'><curve from='0 -3 3' to='10 -3 3' /><param builtin='RBS_CURVE_DIAMETER_PARAM' storage='Double'>0.66</param></element>
  <element class='Family' id='30' name='Fire Damper Round' category='OST_DuctAccessory' />
  <element class='FamilySymbol' id='31' name='D200' category='OST_DuctAccessory' family='30' size='0.5 0.7 0.7'>
    <param builtin='RBS_CURVE_DIAMETER_PARAM' storage='Double'>0.66</param>
  </element>
  <element class='Family' id='32' name='Fire Damper Rectangular' category='OST_DuctAccessory' />
  <element class='FamilySymbol' id='33' name='400x200' category='OST_DuctAccessory' family='32' size='0.5 1.4 0.7'>
    <param builtin='RBS_CURVE_WIDTH_PARAM' storage='Double'>1.31</param>
  </element>
</model>";

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;
        private readonly UIApplication _uiApp;

        public DampersMappingJobTests()
        {
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            File.WriteAllText(path, Model);
            _doc = TestModels.Load(path);
            _uiApp = new UIApplication(_doc.Application);
            // The stub's ActiveUIDocument has an internal setter, so the test sets it through
            // reflection.
            typeof(UIApplication).GetProperty("ActiveUIDocument").SetValue(_uiApp, new UIDocument(_doc));
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void DamperTypeChosenForAWallTypeIsSavedInTheDocument()
        {
            using (var form = new FormDampersConfiguration())
            {
                // As Core.ConfigureDampersByMappingTypes builds the grid.
                List<Element> hostingTypes = ElementTypeCollector.GetValidHostingElementTypesFromAllDocuments(_doc);
                // Damper types are grouped by connector profile. Each group becomes a column named
                // after its ConnectorProfileType value, such as "Round", and holds the mapping
                // entries for that group's types.
                List<MappingColumnData> mappingColumns = DamperUtils.GroupDampersByShape(DamperUtils.GetDamperElementTypes(_doc))
                    .Select(x => new MappingColumnData(new DataColumn(Enum.GetName(typeof(ConnectorProfileType), x.Key), typeof(MappingElementInfo)),
                        MappingElementInfo.CreateMappingElementsInfo(x.Key, x.Value)))
                    .ToList();
                form.bidData.MappingColumnsData = mappingColumns;
                form.bidData.DocumentHolder = new DocumentContainer(_uiApp);
                // COPseudoUID is hidden, while every shape column is added to the visible columns.
                form.bidData.BidDataHolder.HiddenColumns = new List<string> { "COPseudoUID" };
                form.bidData.BidDataHolder.AdditionalVisibleColumns = mappingColumns.Select(x => x.AdditionalColumn.ColumnName).ToList();
                form.bidData.BidDataHolder.DocumentHolder = form.bidData.DocumentHolder;
                // Only the categories of the hosting types are offered, which are the wall types
                // in this model.
                form.bidData.BidDataHolder.PredefinedCategories = new HashSet<int>(CategoryUtils.ExtractAvailableCategoriesFromElements(hostingTypes).Select(x => x.Id.IntegerValue));
                form.bidData.BidDataHolder.AllElements = ElementInfoCS.ConvertElementsToElementInfoCSList(_doc, hostingTypes, true, null, null, false);
                form.bidData.BidDataHolder.BuildTable(true, false);
                // The form starts from whatever mapping the document already stores.
                form.bidData.AddDampersConfigurationColumnsAndFillInitialData(MappingPersistance.ReadDampertMappingInfoForDocument(_doc));

                // The user picks the round damper for the wall type's row, then OK.
                DataRow wallTypeRow = form.bidData.BidDataHolder.DT.Rows.Cast<DataRow>()
                    .Single(x => BidDataUtils.GetElementInfoFromDataGridRow(x, null, false).Element.Id.IntegerValue == 10);
                // This is the Round column's only entry, which the assertions below expect to be
                // D200 (id 31).
                wallTypeRow["Round"] = mappingColumns.Single(x => x.AdditionalColumn.ColumnName == "Round").MappingElements.Single();
                // The OK handler is called directly with no sender, standing in for the button
                // click.
                form.bidData_OkClick(null, EventArgs.Empty);

                Assert.Equal(System.Windows.Forms.DialogResult.OK, form.DialogResult);
            }

            // Reading the mapping back from the document shows that OK saved it there.
            MappingInfo saved = MappingPersistance.ReadDampertMappingInfoForDocument(_doc);
            // The lookup is made with wall 20, whose type is 10. It gives D200 for the round
            // profile and null for the rectangular profile, which was never chosen.
            Assert.Equal(31, saved.GetFamilySymbolByConfig(_doc, _doc.GetElement(new ElementId(20)), (int)ConnectorProfileType.Round).Id.IntegerValue);
            Assert.Null(saved.GetFamilySymbolByConfig(_doc, _doc.GetElement(new ElementId(20)), (int)ConnectorProfileType.Rectangular));
        }

        /// <summary>
        /// The insert fire dampers job below its WPF picker: the report's duct/wall pairs read as
        /// the picker reads them, the form opened by its show manager, and the form's own OK: the
        /// mapped damper is placed where each duct crosses a wall of the mapped type, and none
        /// where the wall type has no damper mapped.
        /// </summary>
        [Fact]
        public void FireDampersFormPlacesTheMappedDamperAtTheMappedCrossingsOnly()
        {
            // Only wall type 10 is mapped, to the round D200. Wall type 11 gets no entry.
            var mapped = MappingElementInfo.CreateMappingElementInfo(new ElementInfoCS(_doc.GetElement(new ElementId(10)), false));
            mapped.mappedTo = MappingElementInfo.CreateMappingElementsInfo(ConnectorProfileType.Round, new List<Element> { _doc.GetElement(new ElementId(31)) });
            var mapping = new MappingInfo(new List<MappingElementInfo> { mapped });
            var coCore = new CoBimCoreManager(_uiApp, false);
            DocumentInfo docInfo = coCore.DocH.AllDocumentsInfo[0];
            string report = Path.Combine(_folder, "report.xml");
            // The three pairs are duct 40 with wall 20, duct 41 with wall 21, and duct 42 with
            // wall 20. They are saved as XML to the report file the manager reads.
            EvmeVik.Utilities.SerializationUtils.Serializer.SerializeXml(new ElementPairCollection(new[] { (40, 20), (41, 21), (42, 20) }
                .Select(x => new ElementPair(_doc.GetElement(new ElementId(x.Item1)), docInfo, _doc.GetElement(new ElementId(x.Item2)), docInfo)).ToList()), report);
            var manager = new InsertModifyDampersShowManger(_uiApp);

            // The report is read with the mapping and the manager's modeless domain name, and
            // InitFormData must report success before the form is used.
            Assert.True(manager.InitFormData(_folder, DampersInterferenceReport.Read(coCore, report, mapping, InsertModifyDampersShowManger.ModelessDomainName), mapping, report));
            using (new OpenFormsDriver())
            {
                manager.formInserModify.buttonAgreeAndProceed_Click(null, EventArgs.Empty);
            }

            // The model defines no family instances, so every instance found here was placed by
            // this run.
            var dampers = new FilteredElementCollector(_doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();
            Assert.All(dampers, x => Assert.Equal(31, x.Symbol.Id.IntegerValue));
            // Two dampers are expected, at y 0 and y -3 on wall 20. The pair with wall 21 gets
            // none, because type 11 has no damper mapped.
            Assert.Equal(new[] { -3.0, 0.0 }, dampers.Select(x => ((LocationPoint)x.Location).Point).Select(p => Math.Round(p.Y, 3)).OrderBy(y => y));
            // Both dampers sit on wall 20's location line at x = 5, compared to three decimals.
            Assert.All(dampers, x => Assert.Equal(5, ((LocationPoint)x.Location).Point.X, 3));
            // The pair collection stored in the document holds one GUID for each placed damper,
            // equal to that damper's UniqueId.
            Assert.Equal(dampers.Select(x => x.UniqueId).OrderBy(x => x), DampersCollection.ReadElementPairCollectionForDocument(_doc).Select(x => x.GUID).OrderBy(x => x));
            // The form is not inside a using block, so it is disposed here.
            manager.formInserModify.Dispose();
        }
    }
}
