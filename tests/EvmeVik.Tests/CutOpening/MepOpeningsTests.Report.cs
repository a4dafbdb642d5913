using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.CutOpeningPro;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.PairsParsing;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.Forms.InsertModifyOpenings;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.Forms.OpeningInterferenceReader;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Persistance.MepOpeningFamilies;
using Xunit;

namespace EvmeVik.Tests.CutOpening
{
    /// <summary>
    /// The report chain: the read elements job saves the pairs of an interference report as the
    /// XML report, and the insert/modify job places the openings from that file.
    /// </summary>
    public partial class MepOpeningsTests
    {
        /// <summary>
        /// The read elements job's save, as its OK runs it: the reader form lists the pairs the
        /// HTML report's rows name (as the browse window's parse leaves them: filled from the model,
        /// those the model cannot take left out), and OK saves them as the XML report; the test
        /// answers the save dialog. (The HTML itself is read through a web browser control, which
        /// Mono lacks.)
        /// </summary>
        private string SaveReaderReport(params (int Cutting, int Host)[] rows)
        {
            var coCore = new CoBimCoreManager(_uiApp);
            DocumentInfo docInfo = coCore.DocH.AllDocumentsInfo[0];
            var modelData = new ModelDataAnalyzer(coCore);
            modelData.ReadPairs = new NewPairsParser(coCore).Provide(rows.Select(x => new ElementPair(El(x.Cutting), docInfo, El(x.Host), docInfo)).ToList()).ValidPairs;
            var reader = new ReaderShowManger(_uiApp, null, Path.Combine(_folder, "report.html"));
            reader.InitFormData(modelData, _folder);
            // A new file each time: the dialog would ask before replacing one.
            string report = Path.Combine(_folder, Guid.NewGuid() + ".xml");
            using (reader.formReader)
            using (new OpenFormsDriver(form => AnswerSaveDialog(form, report)))
            {
                reader.formReader.Show();
                reader.formReader.bidData.buttonOK.PerformClick();
            }
            return report;
        }

        /// <summary>Mono's save dialog: the file name is typed in and Save pressed.</summary>
        private static bool AnswerSaveDialog(Form form, string path)
        {
            Button save = form.Controls.OfType<Button>().FirstOrDefault(x => x.Text == "Save");
            if (save == null)
                return false;
            form.Controls.OfType<ComboBox>().Single(x => x.GetType() == typeof(ComboBox) && x.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            save.PerformClick();
            return true;
        }

        /// <summary>
        /// The insert/modify job on a report, past its file picker: the show manager builds the
        /// form from the file as Core does, and the form's own insert (its OK) runs on all rows.
        /// </summary>
        private InsertModifyOpeningsShowManger InsertModifyFromReport(string report)
        {
            var manager = new InsertModifyOpeningsShowManger(_uiApp, null, report);
            Assert.True(manager.InitFormData(SelectedOpeningFamilyNames.OpenConfig(_folder, DisplayUnit.METRIC), _folder, false));
            using (new OpenFormsDriver())
            {
                manager.formInsertModify.buttonAgreeAndProceed_Click(null, EventArgs.Empty);
            }
            return manager;
        }

        private FamilyInstance[] Openings() =>
            new FilteredElementCollector(_doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().OrderBy(x => ((LocationPoint)x.Location).Point.X).ToArray();

        /// <summary>
        /// Read elements saves the report of the two ducts and the pipe (the duct beside the wall
        /// is left out), and insert/modify places their openings from it. An opening follows its
        /// duct: along the wall it is as wide as the duct (1.64), up the wall as high (0.98).
        /// </summary>
        [Fact]
        public void TheReportTheReaderSavesPlacesTheOpeningsWhereTheDuctsAndThePipeCross()
        {
            string report = SaveReaderReport((20, 11), (22, 11), (23, 12), (24, 11));

            ((IDisposable)InsertModifyFromReport(report).formInsertModify).Dispose();

            FamilyInstance[] openings = Openings();
            Assert.Equal(new[] { "Rectangular Face Opening", "Rectangular Face Opening", "Round Face Opening" }, openings.Select(x => x.Symbol.Name));
            XYZ[] at = { new XYZ(10, 0.328, 5), new XYZ(12, 0.328, 5), new XYZ(20, 5, 9) };
            Assert.All(openings.Zip(at, (x, p) => ((LocationPoint)x.Location).Point.IsAlmostEqualTo(p)), Assert.True);
            foreach (FamilyInstance duct in openings.Take(2))
            {
                double b = duct.LookupParameter("b").AsDouble(), h = duct.LookupParameter("h").AsDouble();
                bool bAlongTheWall = Math.Abs(duct.HandOrientation.X) > 0.99;
                Assert.Equal(1.64, bAlongTheWall ? b : h, 3);
                Assert.Equal(0.98, bAlongTheWall ? h : b, 3);
            }
        }

        /// <summary>
        /// An ordinary pipe, without the fabrication sizes, is measured by its outside diameter:
        /// its round opening where it crosses the floor is as wide as the pipe (0.33).
        /// </summary>
        [Fact]
        public void AnOrdinaryPipeWithoutFabricationSizesGetsItsRoundOpening()
        {
            string report = SaveReaderReport((25, 12));

            ((IDisposable)InsertModifyFromReport(report).formInsertModify).Dispose();

            FamilyInstance opening = Assert.Single(Openings());
            Assert.Equal("Round Face Opening", opening.Symbol.Name);
            Assert.True(((LocationPoint)opening.Location).Point.IsAlmostEqualTo(new XYZ(25, 5, 9)));
            Assert.Equal(0.33, opening.LookupParameter("D").AsDouble(), 3);
        }

        /// <summary>
        /// A report read after one of its ducts was deleted: the pair is offered, and the insert
        /// leaves it as an excluded row (not found in the model) instead of an opening where the
        /// duct was.
        /// </summary>
        [Fact]
        public void AReportPairWhoseDuctIsGoneEndsAsAnExcludedRowNotAnOpening()
        {
            string report = SaveReaderReport((22, 11));
            var delete = new Transaction(_doc, "delete");
            delete.Start();
            _doc.Delete(new ElementId(22));
            delete.Commit();

            var manager = InsertModifyFromReport(report);

            var bidData = manager.formInsertModify.bidData;
            Assert.Equal(ExcludeReason.CuttingElementNotFound, Assert.Single(bidData.COData.ReadPairs).ExcludeReason);
            Assert.Equal(2, bidData.BidDataHolder.DT.Rows.Count);
            Assert.Empty(Openings());
            ((IDisposable)manager.formInsertModify).Dispose();
        }
    }
}
