/*
 * Tests for makeshift-assembly detail views: deleting, creating and updating views tied to a
 * framed host. The constructor writes an XML model with a stud type, walls 20 and 21 whose
 * entities list their member ids (30 31 and 32 33), four stud instances and four section views
 * 50–53. It loads the model and persists a host identity on views 50–52, so view 53 belongs to no
 * host. Each test selects members, and the deleter or the updater finds their walls through that
 * selection. FreeViews picks which view types the updater makes, and CreateViewsAndReopen saves
 * and reloads the model so the results are checked as a new session would see them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Makeshift-assembly detail views keep the unique id of the framed host they were made
    /// around: views 50 and 51 of wall 20, view 52 of wall 21, view 53 of none.
    /// </summary>
    public class MakeshiftAssemblyViewsTests : IDisposable
    {
        /// <summary>
        /// Schema id of the entity each wall carries; its Members field is what ties studs 30–33 to
        /// walls 20 and 21.
        /// </summary>
        private const string Frames = "5b0f6a8e-3c1d-4e57-9a0b-7d2f8c41e6a3";

        /// <summary>
        /// Each test gets its own folder under the temp path, so runs never share a model file;
        /// Dispose deletes it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        /// <summary>
        /// Not readonly: CreateViewsAndReopen replaces it with a UIDocument over the reopened
        /// model.
        /// </summary>
        private UIDocument _uiDoc;

        public MakeshiftAssemblyViewsTests()
        {
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            File.WriteAllText(path, "<model title='Frames'>" +
                "<element class='FamilySymbol' id='1' name='Stud' category='OST_StructuralFraming' />" +
                Wall(20, 0, "30 31") + Wall(21, 20, "32 33") +
                string.Concat(Enumerable.Range(30, 4).Select(id => $"<element class='FamilyInstance' id='{id}' name='Stud' category='OST_StructuralFraming' type='1' />")) +
                string.Concat(Enumerable.Range(50, 4).Select(id => $"<element class='ViewSection' id='{id}' name='Section {id}' category='OST_Views' viewType='Section' />")) +
                "</model>");
            var doc = TestModels.Load(path);
            _uiDoc = new UIDocument(doc);
            // Views 50 and 51 go to wall 20 and view 52 to wall 21; view 53 gets no identity and
            // stays an ordinary view in every test.
            foreach (var (view, host) in new[] { (50, 20), (51, 20), (52, 21) })
            {
                new MakeshiftAssemblyIdentity(doc.GetElement(new ElementId(host)).UniqueId).PersistOn(doc.GetElement(new ElementId(view)));
            }
        }

        /// <summary>
        /// Each wall is 10 long, 1 thick and 3 high, with mark W{id}. For example, Wall(21, 20, "32
        /// 33") gives a box from y 19.5 to 20.5, and that wall's views are named from "W21".
        /// </summary>
        internal static string Wall(int id, double y, string members) =>
            $"<element class='Wall' id='{id}' name='Wall' category='OST_Walls'><curve from='0 {y} 0' to='10 {y} 0' /><box min='0 {y - 0.5} 0' max='10 {y + 0.5} 3' />" +
            $"<param builtin='ALL_MODEL_MARK' storage='String'>W{id}</param>" +
            $"<entity schema='{Frames}'><field name='Layers'><item>Frame</item></field><field name='Configurations'><item>Stud 400</item></field>" +
            $"<field name='Members'><item>{members}</item></field></entity></element>";

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void DeletingRemovesOnlyTheViewsOfTheHostOfTheSelectedMember()
        {
            // Member 31 is listed by wall 20, so only wall 20's views are in scope.
            _uiDoc.Selection.SetElementIds(new[] { new ElementId(31) });

            Assert.Equal(Result.Succeeded, DetailViewMakeshiftAssemblyDeleter.PromptToDeleteMakeshiftAssembly(_uiDoc));

            var views = new FilteredElementCollector(_uiDoc.Document).OfClass(typeof(ViewSection)).Select(x => x.Id.IntegerValue).OrderBy(x => x);
            // Views 50 and 51 of wall 20 are gone; 52 (wall 21) and 53 (no host) remain.
            Assert.Equal(new[] { 52, 53 }, views);
        }
        private DefaultWorkShopmanager FreeViews(params RevitAssemblyViewType[] types)
        {
            var configuration = new DefaultWorkShopmanager(_uiDoc.Document);
            // Every config item is switched on only if its view type was passed, so each call
            // starts from a fresh configuration with just those free views.
            configuration.AssemblyViewsConfig.AssemblyViewConfigItems.ForEach(x => x.CreateFreeView = types.Contains(x.AssemblieViewType));
            return configuration;
        }

        /// <summary>
        /// The views made for wall 20, front elevation first.
        /// </summary>
        private ViewSection[] ViewsOfWall20() =>
            DetailViewMakeshiftAssemblyUtils.GroupMakeshiftViewsByHost(_uiDoc.Document)[_uiDoc.Document.GetElement(new ElementId(20)).UniqueId]
                .Where(x => x.Id.IntegerValue > 53).OrderBy(x => AssemblyViewConfigItem.GetViewType(x) != RevitAssemblyViewType.ElevationFront).ToArray();

        [Fact]
        public void CreatingMakesTheFreeViewsAroundTheHostOfTheSelectedMember()
        {
            _uiDoc.Selection.SetElementIds(new[] { new ElementId(31) });
            var updater = new DetailViewMakeshiftAssemblyUpdater(_uiDoc, FreeViews(RevitAssemblyViewType.ElevationFront, RevitAssemblyViewType.DetailSectionA), null);

            // GetFrameHosts turns the selected member into its host wall before the update runs.
            Assert.Equal(Result.Succeeded, updater.UpdateVirtualAssemblies(DetailViewMakeshiftAssemblyUtils.GetFrameHosts(_uiDoc)));

            var views = ViewsOfWall20();
            Assert.Equal(2, views.Length);
            // The front elevation looks across the wall and spans it (10 by 3); section A looks
            // along it and spans its thickness.
            Assert.Equal(0, views[0].ViewDirection.X, 6);
            Assert.Equal(1, Math.Abs(views[0].ViewDirection.Y), 6);
            // The crop width of 10 and height of 3 match the wall's length and height.
            Assert.Equal(10, views[0].CropBox.Max.X - views[0].CropBox.Min.X, 6);
            Assert.Equal(3, views[0].CropBox.Max.Y - views[0].CropBox.Min.Y, 6);
            Assert.Equal(1, Math.Abs(views[1].ViewDirection.X), 6);
            // The section's crop width of 1 is the wall's thickness, from the box y − 0.5 to y +
            // 0.5.
            Assert.Equal(1, views[1].CropBox.Max.X - views[1].CropBox.Min.X, 6);
        }

        [Fact]
        public void AViewNameAnotherViewHasGetsTheFirstFreeNumberedSuffix()
        {
            ((View)_uiDoc.Document.GetElement(new ElementId(53))).Name = "W20 - Elevation Front";
            _uiDoc.Selection.SetElementIds(new[] { new ElementId(31) });

            new DetailViewMakeshiftAssemblyUpdater(_uiDoc, FreeViews(RevitAssemblyViewType.ElevationFront), null).UpdateVirtualAssemblies(DetailViewMakeshiftAssemblyUtils.GetFrameHosts(_uiDoc));

            // View 53 already holds the base name, so the new view takes the first free suffix,
            // "-1".
            Assert.Equal("W20 - Elevation Front-1", Assert.Single(ViewsOfWall20()).Name);
        }

        [Fact]
        public void UpdatingDeletesTheViewsNoLongerConfiguredOrWithoutHostAndKeepsTheOthers()
        {
            _uiDoc.Selection.SetElementIds(new[] { new ElementId(31) });
            var hosts = DetailViewMakeshiftAssemblyUtils.GetFrameHosts(_uiDoc);
            // The first run makes a front elevation and a section A for wall 20.
            new DetailViewMakeshiftAssemblyUpdater(_uiDoc, FreeViews(RevitAssemblyViewType.ElevationFront, RevitAssemblyViewType.DetailSectionA), null).UpdateVirtualAssemblies(hosts);
            var front = ViewsOfWall20()[0].Id;

            // After this deletion, view 52 no longer has a host in the model.
            _uiDoc.Document.Delete(new ElementId(21));

            // The hosts gathered before the deletion are reused, and now only the front elevation
            // is configured, so section A must go.
            new DetailViewMakeshiftAssemblyUpdater(_uiDoc, FreeViews(RevitAssemblyViewType.ElevationFront), null).UpdateVirtualAssemblies(hosts);

            Assert.Equal(new[] { front }, ViewsOfWall20().Select(x => x.Id));
            // The view of the wall that is gone goes with it.
            Assert.Null(_uiDoc.Document.GetElement(new ElementId(52)));
        }

        /// <summary>
        /// Front elevations made for walls 20 and 21 (members 31 and 32 selected); the model saved
        /// and opened again as a new session would, with the same selection.
        /// </summary>
        private void CreateViewsAndReopen()
        {
            var members = new[] { new ElementId(31), new ElementId(32) };
            _uiDoc.Selection.SetElementIds(members);
            new DetailViewMakeshiftAssemblyUpdater(_uiDoc, FreeViews(RevitAssemblyViewType.ElevationFront), null).UpdateVirtualAssemblies(DetailViewMakeshiftAssemblyUtils.GetFrameHosts(_uiDoc));
            // Reopen saves the model and clears the built schemas before loading, so the view
            // identities must be read back from the saved model.
            _uiDoc = new UIDocument(TestModels.Reopen(_uiDoc.Document));
            // The new UIDocument does not carry the old selection, so the same members are
            // selected again.
            _uiDoc.Selection.SetElementIds(members);
        }

        [Fact]
        public void DeletingOnAReopenedModelRemovesTheViewsOfBothHosts()
        {
            CreateViewsAndReopen();

            Assert.Equal(Result.Succeeded, DetailViewMakeshiftAssemblyDeleter.PromptToDeleteMakeshiftAssembly(_uiDoc));

            // Views 50–52 and both new front elevations are removed; only the hostless view 53
            // remains.
            Assert.Equal(new[] { 53 }, new FilteredElementCollector(_uiDoc.Document).OfClass(typeof(ViewSection)).Select(x => x.Id.IntegerValue));
        }

        [Fact]
        public void UpdatingOnAReopenedModelKeepsOneSetOfViewsPerHost()
        {
            CreateViewsAndReopen();

            new DetailViewMakeshiftAssemblyUpdater(_uiDoc, FreeViews(RevitAssemblyViewType.ElevationFront), null).UpdateVirtualAssemblies(DetailViewMakeshiftAssemblyUtils.GetFrameHosts(_uiDoc));

            var groups = DetailViewMakeshiftAssemblyUtils.GroupMakeshiftViewsByHost(_uiDoc.Document);
            // Exactly one view per wall shows that the run after reopening recognised the existing
            // views instead of adding a second set.
            Assert.Equal(new[] { 1, 1 }, new[] { 20, 21 }.Select(id => groups[_uiDoc.Document.GetElement(new ElementId(id)).UniqueId].Count()));
        }
    }
}
