using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.Forms.InsertModifyOpenings;
using EvmeVik.Revit.CutOpeningPro.Persistance.MepOpeningFamilies;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Utilities.AppDomainUtils;
using Xunit;

namespace EvmeVik.Tests.CutOpening
{
    /// <summary>
    /// The cut offset of a round opening over a rectangular duct, through insert/modify and the
    /// revision's update.
    /// </summary>
    public partial class MepOpeningsTests
    {
        /// <summary>The form's own insert/update (its OK) on all rows.</summary>
        private static void Proceed(InsertModifyOpeningsShowManger manager)
        {
            using (new OpenFormsDriver())
            {
                manager.formInsertModify.buttonAgreeAndProceed_Click(null, EventArgs.Empty);
            }
            ((IDisposable)manager.formInsertModify).Dispose();
        }

        /// <summary>
        /// The user makes the opening of a rectangular duct round, 100 mm out from the duct: it
        /// is cut with the offset of the circle round the offset rectangle's corner (100 mm times
        /// root 2); once the duct moves, the revision's update moves the opening with it and keeps
        /// that offset.
        /// </summary>
        [Fact]
        public void ARoundOpeningOverARectangularDuctKeepsItsCutOffsetWhenItFollowsTheDuct()
        {
            // As the command's start does: the library the opening families are loaded from. The
            // model has no round opening family yet, so the library's is loaded.
            ConfigAppDomain.SetComponentLibaryPath(LibraryUtilities.GetInstalledLibraryLocation((string)Type.GetType("EvmeVik.Revit.CutOpeningPro.CurrentPackage, EvmeVik")
                .GetField("ComponentLibraryLocation").GetValue(null)));
            var purge = new Transaction(_doc, "purge");
            purge.Start();
            _doc.Delete(new ElementId(33));
            _doc.Delete(new ElementId(32));
            purge.Commit();
            var insert = new InsertModifyOpeningsShowManger(_uiApp, null, SaveReaderReport((20, 11)));
            Assert.True(insert.InitFormData(SelectedOpeningFamilyNames.OpenConfig(_folder, DisplayUnit.METRIC), _folder, false));
            // The duct's row comes first, its wall's after it.
            DataGridViewRow duct = insert.formInsertModify.bidData.dataGridView.Rows[0];
            duct.Cells["globalCaptionOpeningShape"].Value = "Round";
            duct.Cells["globalCaptionCutOffset"].Value = "100";

            Proceed(insert);
            double inserted = Assert.Single(Openings()).LookupParameter("Cut Offset").AsDouble();
            ((LocationCurve)El(20).Location).Curve = Line.CreateBound(new XYZ(11, -10, 5), new XYZ(11, 10, 5));
            var revision = new InsertModifyOpeningsShowManger(_uiApp, null, "");
            Assert.True(revision.InitFormData(SelectedOpeningFamilyNames.OpenConfig(_folder, DisplayUnit.METRIC), _folder, true));
            Proceed(revision);

            FamilyInstance opening = Assert.Single(Openings());
            Assert.Equal("Round Face Opening", opening.Symbol.Name);
            Assert.Equal(100 / 304.8 * Math.Sqrt(2), inserted, 6);
            Assert.True(((LocationPoint)opening.Location).Point.IsAlmostEqualTo(new XYZ(11, 0.328, 5)));
            Assert.Equal(inserted, opening.LookupParameter("Cut Offset").AsDouble(), 6);
        }
    }
}
