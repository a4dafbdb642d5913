using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using EvmeVik.Revit.CutOpeningPro;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Forms.StructuralOpenings;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
using EvmeVik.Revit.CutOpeningPro.Models.Collections;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Persistance.StructuralOpeningsConfig;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Utilities.AppDomainUtils;
using Xunit;

namespace EvmeVik.Tests.CutOpening
{
    /// <summary>
    /// The insert/update structural openings job as the command runs it behind the licence
    /// (Core's InsertUpdateStructuralOpenings: the show manager builds the form, modeless), on a
    /// structural wall 20 ft long along X, the next one on from it, and a linked architectural
    /// model with a wall on the same line, a 1000 x 1200 window in it at (5, 0, 3) and a 900 x
    /// 2100 door at (14, 0, 0).
    /// </summary>
    [Collection(nameof(WinFormsCollection))]
    public class StructuralOpeningsJobTests : IDisposable
    {
        private const string Structure = @"<model title='Structure'>
  <element class='Level' id='1' name='Level 0' elevation='0' />
  <element class='WallType' id='10' name='Concrete 200' category='OST_Walls' kind='Basic' />
  <element class='Wall' id='20' name='Wall' category='OST_Walls' type='10'>
    <curve from='0 0 0' to='20 0 0' />
    <box min='0 -0.33 0' max='20 0.33 10' />
  </element>
  <element class='Wall' id='21' name='Wall' category='OST_Walls' type='10'>
    <curve from='20 0 0' to='40 0 0' />
    <box min='20 -0.33 0' max='40 0.33 10' />
  </element>
  <element class='RevitLinkInstance' id='40' name='Architecture' link='architecture.xml' />
</model>";

        private const string Architecture = @"<model title='Architecture'>
  <element class='WallType' id='10' name='Brick 250' category='OST_Walls' kind='Basic' />
  <element class='Wall' id='20' name='Wall' category='OST_Walls' type='10'>
    <curve from='0 0 0' to='20 0 0' />
    <box min='0 -0.41 0' max='20 0.41 10' />
  </element>
  <element class='Family' id='31' name='Window' category='OST_Windows' />
  <element class='FamilySymbol' id='32' name='1000 x 1200' category='OST_Windows' family='31' size='3.28 0.3 3.94'>
    <param builtin='FAMILY_WIDTH_PARAM' storage='Double'>3.28</param>
    <param builtin='FAMILY_HEIGHT_PARAM' storage='Double'>3.94</param>
  </element>
  <element class='FamilyInstance' id='30' name='1000 x 1200' category='OST_Windows' type='32' owner='20'>
    <point at='5 0 3' hand='1 0 0' facing='0 1 0' />
  </element>
  <element class='Family' id='36' name='Door' category='OST_Doors' />
  <element class='FamilySymbol' id='37' name='900 x 2100' category='OST_Doors' family='36' size='2.95 0.3 6.89'>
    <param builtin='FAMILY_WIDTH_PARAM' storage='Double'>2.95</param>
    <param builtin='FAMILY_HEIGHT_PARAM' storage='Double'>6.89</param>
  </element>
  <element class='FamilyInstance' id='35' name='900 x 2100' category='OST_Doors' type='37' owner='20'>
    <point at='14 0 0' hand='1 0 0' facing='0 1 0' />
  </element>
</model>";

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private Document _doc;
        private UIApplication _uiApp;

        public StructuralOpeningsJobTests()
        {
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "structure.xml");
            File.WriteAllText(path, Structure);
            File.WriteAllText(Path.Combine(_folder, "architecture.xml"), Architecture);
            Open(TestModels.Load(path));
        }

        /// <summary>Revit with the model open and active.</summary>
        private void Open(Document document)
        {
            _doc = document;
            _uiApp = new UIApplication(_doc.Application);
            typeof(UIApplication).GetProperty("ActiveUIDocument").SetValue(_uiApp, new UIDocument(_doc));
        }

        public void Dispose()
        {
            Answers.Clear();
            Directory.Delete(_folder, true);
        }

        /// <summary>Revit idles: the modeless form's manager runs its queued work, or lets the closed form go.</summary>
        private void Idle()
        {
            var idling = (EventHandler<IdlingEventArgs>)typeof(UIApplication).GetField("Idling", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_uiApp);
            idling?.Invoke(_uiApp, new IdlingEventArgs());
        }

        /// <summary>The form as the command opens it, shown (modeless).</summary>
        private FormStructuralOpenings OpenForm()
        {
            // As the command's start does: the library the opening families are loaded from.
            string library = LibraryUtilities.GetInstalledLibraryLocation((string)Type.GetType("EvmeVik.Revit.CutOpeningPro.CurrentPackage, EvmeVik")
                .GetField("ComponentLibraryLocation").GetValue(null));
            ConfigAppDomain.SetComponentLibaryPath(library);
            var config = new ConfigurationVM { MainSettings = new MainSettingsVM { UseModelessDialogs = true } };
            var manager = new StructuralOpeningsShowManger(_uiApp, config);

            // Below the settings file's folder, which the (WPF) configuration manager names.
            Assert.True(manager.InitFormData(LibraryUtilities.GetLibraryLocation(_doc.DisplayUnitSystem, library, true), new StructuralOpeningsSettings()));
            Assert.Equal(Result.Succeeded, manager.ShowInsertModifyStructuralOpeningsForm());
            // What the manager does when Revit idles, without Revit's window as the owner (Mono
            // takes only its own windows as owners).
            manager.formStructuralOpenings.Show();
            Idle();
            return manager.formStructuralOpenings;
        }

        private static void Proceed(FormStructuralOpenings form)
        {
            using (new OpenFormsDriver())
            {
                form.buttonProceed_Click(null, EventArgs.Empty);
            }
        }

        /// <summary>The buttons the user presses in the task dialogs to come (the host's --answer).</summary>
        private static Queue<TaskDialogResult> Answers => (Queue<TaskDialogResult>)typeof(TaskDialog).GetField("Answers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        // The opening types the dialog offers, in the order of their families' names.
        private const TaskDialogResult DoorOpening = TaskDialogResult.CommandLink1, WindowOpening = TaskDialogResult.CommandLink2;

        private FamilyInstance Opening(string family = "M_Window Opening") => new FilteredElementCollector(_doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
            .Single(x => x.Symbol.FamilyName == family);

        /// <summary>
        /// Proceed cuts the opening in the structural wall at the linked window and stores the
        /// pair; once the window moves, recheck finds the stored opening to move (not a window to
        /// cut) and proceed moves it.
        /// </summary>
        [Fact]
        public void ProceedCutsAnOpeningAtTheLinkedWindowAndMovesItWithTheWindow()
        {
            Document architecture = ((RevitLinkInstance)_doc.GetElement(new ElementId(40))).GetLinkDocument();
            Element window = architecture.GetElement(new ElementId(30));
            FormStructuralOpenings form = OpenForm();
            Answers.Enqueue(WindowOpening);
            Answers.Enqueue(WindowOpening);

            Proceed(form);
            FamilyInstance opening = Opening();
            ElementPair stored = StructuralElementPairCollection.ReadElementPairCollectionForDocument(_doc).Single();
            ElementTransformUtils.MoveElement(architecture, window.Id, new XYZ(2, 0, 0));
            form.buttonRecheck_Click(null, EventArgs.Empty);
            ElementChangeType recheck = form.bidData.COData.InsertedPairs.Single(x => x.GUID == opening.UniqueId).PairStateType;
            Proceed(form);

            Assert.Equal(20, opening.Host.Id.IntegerValue);
            Assert.Equal(opening.UniqueId, stored.GUID);
            Assert.Equal(window.UniqueId, stored.CuttingElement.GUID);
            Assert.Equal(ElementChangeType.ChangePosition, recheck);
            Assert.Equal(opening.Id, Opening().Id);
            Assert.True(((LocationPoint)opening.Location).Point.IsAlmostEqualTo(new XYZ(7, 0, 3)));
            form.Close();
            Idle();
        }

        /// <summary>
        /// Once the window moves on into the next wall and the user picks that wall as its
        /// opening's new host, recheck finds the host change and proceed cuts the opening again
        /// in that wall, at the window, and stores the pair with it.
        /// </summary>
        [Fact]
        public void ProceedCutsTheOpeningAgainInTheWallTheWindowMovedTo()
        {
            Document architecture = ((RevitLinkInstance)_doc.GetElement(new ElementId(40))).GetLinkDocument();
            FormStructuralOpenings form = OpenForm();
            Answers.Enqueue(WindowOpening);
            Answers.Enqueue(WindowOpening);

            Proceed(form);
            ElementTransformUtils.MoveElement(architecture, new ElementId(30), new XYZ(20, 0, 0));
            // Revit's Pick New Host, which the stand-in lacks.
            typeof(Element).GetProperty("OwnerId", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Opening(), new ElementId(21));
            ElementTransformUtils.MoveElement(_doc, Opening().Id, new XYZ(20, 0, 0));
            form.buttonRecheck_Click(null, EventArgs.Empty);
            ElementChangeType recheck = form.bidData.COData.InsertedPairs.Single(x => x.GUID == Opening().UniqueId).PairStateType;
            Proceed(form);

            Assert.Equal(ElementChangeType.ChangeHost, recheck);
            FamilyInstance opening = Opening();
            Assert.Equal(21, opening.Host.Id.IntegerValue);
            Assert.True(((LocationPoint)opening.Location).Point.IsAlmostEqualTo(new XYZ(25, 0, 3)));
            ElementPair stored = StructuralElementPairCollection.ReadElementPairCollectionForDocument(_doc).Single();
            Assert.Equal(opening.UniqueId, stored.GUID);
            Assert.Equal(opening.Host.UniqueId, stored.HostElement.GUID);
            form.Close();
            Idle();
        }

        /// <summary>
        /// Proceed whose opening type question the user cancels cuts nothing and leaves the
        /// document with no transaction open.
        /// </summary>
        [Fact]
        public void ProceedCancelledAtTheOpeningTypeCutsNothingAndEndsItsTransaction()
        {
            FormStructuralOpenings form = OpenForm();
            Answers.Enqueue(TaskDialogResult.Cancel);

            Proceed(form);

            Assert.Empty(new FilteredElementCollector(_doc).OfClass(typeof(FamilyInstance)).ToElements());
            Assert.False(form.bidData.COData.DocManager.DocH.Transaction.HasStarted());
            form.Close();
            Idle();
        }

        /// <summary>
        /// Insert/update from the grid's menu, on all rows, as the user runs it, each run in a new
        /// session on the model the last one saved (its link, whose file gives no uids, read again):
        /// choosing the window opening type cuts one opening, at the window (the door's waits); a
        /// second run lists the window's pair unchanged and, choosing the door opening type, cuts one
        /// at the door, keeping the window's; a third run lists nothing new to cut, neither the
        /// openings (windows and doors themselves) nor the window and door.
        /// </summary>
        [Fact]
        public void ProceedFromTheMenuCutsOpeningsOfTheChosenTypeAndListsThemNoMoreAsNew()
        {
            var newPairs = new List<int>();
            var unchanged = new List<int>();
            foreach (TaskDialogResult answer in new[] { WindowOpening, DoorOpening })
            {
                FormStructuralOpenings form = OpenForm();
                newPairs.Add(form.bidData.COData.InsertedPairs.Count(x => x.PairStateType == ElementChangeType.Add));
                unchanged.Add(form.bidData.COData.InsertedPairs.Count(x => x.PairStateType == ElementChangeType.None));
                Answers.Enqueue(answer);
                // The user clicks a cell, selects all the rows (Ctrl+A) and clicks insert/update.
                DataGridView grid = form.bidData.DGV;
                grid.CurrentCell = grid[1, 1];
                grid.SelectAll();
                using (new OpenFormsDriver())
                {
                    form.bidData.CommandsController.menuStrip.Items.Find(GlobalParametersOpenings.menuItemInsertUpdate, false).Single().PerformClick();
                }
                if (answer == WindowOpening)
                {
                    Assert.True(((LocationPoint)Opening().Location).Point.IsAlmostEqualTo(new XYZ(5, 0, 3)));
                }
                form.Close();
                Idle();
                Open(TestModels.Reopen(_doc));
            }
            FormStructuralOpenings third = OpenForm();
            List<ElementPair> listed = third.bidData.COData.InsertedPairs;
            third.Close();
            Idle();

            Assert.True(((LocationPoint)Opening("M_Door Opening").Location).Point.IsAlmostEqualTo(new XYZ(14, 0, 0)));
            Assert.True(((LocationPoint)Opening().Location).Point.IsAlmostEqualTo(new XYZ(5, 0, 3)));
            Assert.Equal(2, new FilteredElementCollector(_doc).OfClass(typeof(FamilyInstance)).Count());
            Assert.Equal(new[] { 2, 1 }, newPairs);
            Assert.Equal(new[] { 0, 1 }, unchanged);
            Assert.Equal(2, listed.Count);
            Assert.DoesNotContain(listed, x => x.PairStateType == ElementChangeType.Add);
        }
    }
}
