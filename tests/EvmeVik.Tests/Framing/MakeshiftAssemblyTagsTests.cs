/*
 * Runs the makeshift-assembly view commands on two walls with two studs each and checks the tags
 * and dimensions each view holds. The constructor redirects the user folders to a temp folder and
 * persists each wall's frame on layer 1. It then saves a stud width dimension configuration, a
 * tagging configuration using tag type 2, and a workshop configuration whose views all name both.
 * Commands run through their private static jobs by reflection. Annotations collects what each
 * view owns, and AssertOneSetPerView compares that with the expected set. Dispose clears the
 * folder keys and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using EvmeVik.Revit.FramingExtensions4D.Commands;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;
using EvmeVik.Utilities.AppDomainUtils;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// The makeshift-assembly commands' jobs on walls 20 and 21 (marks W20, W21; studs 30, 31 and
    /// 32, 33), with a workshop configuration, read from its file, whose views are left on "All
    /// Layers" and name a smart dimension configuration (each stud's width and the total over them)
    /// and a tagging setup (studs get tag type 2).
    /// </summary>
    public class MakeshiftAssemblyTagsTests : IDisposable
    {
        /// <summary>
        /// App-domain keys for the user-specific folders, all pointed at the test folder so
        /// configurations are saved and read there; the field is internal, so other classes in the
        /// assembly can reach it.
        /// </summary>
        internal static readonly string[] Folders = { "PelreLiaRevitBidExtentionsD25.MainTool.SpecialFolderForUserSpecificFiles", "PelreLiaRevitBidExtentionsD25.SpecialFolderForUserSpecificFiles", "ApplicationData_SubProductD25_HACK" };

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private UIDocument _uiDoc;

        public MakeshiftAssemblyTagsTests()
        {
            Directory.CreateDirectory(_folder);
            Folders.ToList().ForEach(x => ConfigAppDomain.SetValue(x, _folder));
            string path = Path.Combine(_folder, "model.xml");
            File.WriteAllText(path, "<model title='Frames'>" +
                "<element class='FamilySymbol' id='1' name='Stud' category='OST_StructuralFraming' />" +
                "<element class='FamilySymbol' id='2' name='Mark' uid='tag-mark' category='OST_StructuralFramingTags' />" +
                "<element class='WallType' id='3' name='Wall' category='OST_Walls' /><element class='DimensionType' id='4' name='Linear' />" +
                (MakeshiftAssemblyViewsTests.Wall(20, 0, "30 31") + MakeshiftAssemblyViewsTests.Wall(21, 20, "32 33")).Replace("class='Wall'", "class='Wall' type='3'") +
                Stud(30, 2, 0) + Stud(31, 8, 0) + Stud(32, 2, 20) + Stud(33, 8, 20) + "</model>");
            _uiDoc = new UIDocument(TestModels.Load(path));
            var doc = _uiDoc.Document;
            // The frames are built on the walls' first layer, as framing stores them.
            foreach (var wall in new[] { 20, 21 }.Select(x => doc.GetElement(new ElementId(x))))
            {
                // Each wall must hold exactly one frame, since Single throws otherwise.
                var frame = TotalFrame.ReadFrom(wall).Single();
                frame.LayerInfo.MainLayer = new HostObjectLayerInfo { Number = 1 };
                frame.PersistOn(wall);
            }

            var dimensions = SaveStudWidths(true);
            var tags = TaggingConfiguration.CreateDefault("Studs");
            // Every framing tagging detail uses the tag type with uid tag-mark, element 2, which
            // is why tags are expected to have type id 2.
            tags.TaggingRules.First(x => x.Category == (int)BuiltInCategory.OST_StructuralFraming).TaggingDetails.ToList()
                .ForEach(x => x.TaggingTemplate.TaggingGUID = new GuidAndName("tag-mark", "Mark"));
            TaggingRepository.GetRepository().Save(tags);
            var workshop = new DefaultWorkShopmanager(doc) { ConfigurationName = "Tagged" };
            // Every view item names the dimension and tagging configurations saved above, by their
            // ID and name.
            workshop.AssemblyViewsConfig.AssemblyViewConfigItems.ForEach(x =>
            {
                x.DimensioningTemplate = new DimensioningConfigItem { DimensioningGUID = new GuidAndName(dimensions.ID.ToString(), dimensions.Name) };
                x.TaggingTemplate.TaggingGUID = new GuidAndName(tags.ID.ToString(), tags.Name);
            });
            workshop.Persist();
        }

        /// <summary>A smart dimension configuration, saved, measuring each framing member's width (and the horizontal total).</summary>
        internal static MeasureConfiguration SaveStudWidths(bool horizontalTotal)
        {
            var dimensions = new MeasureConfiguration { Name = "Studs" };
            var rule = new MeasureRule { Category = (int)BuiltInCategory.OST_StructuralFraming };
            // Turns on horizontal measuring for every detail of the framing rule.
            rule.MeasureDetails.ToList().ForEach(x => x.HorizontalDetails.Measure = true);
            dimensions.Rules.Add(rule);
            dimensions.Settings.TotalMeasureDetails.MeasureHorizontalTotal = horizontalTotal;
            dimensions.Settings.TotalMeasureDetails.MeasureVerticalTotal = false;
            // Saved at the smart dimension repository path, which lies under the redirected
            // folders.
            new ConfigurationFileRepository<MeasureConfiguration>(SmartDimensionConfigurationRepository.GetPath()).Save(dimensions);
            return dimensions;
        }

        /// <summary>
        /// Each stud is 0.2 wide in x (x ± 0.1), 1 deep in y (y ± 0.5) and 3 high; the dimension
        /// values 0.2 and 1 come from these sizes.
        /// </summary>
        private static string Stud(int id, double x, double y) =>
            $"<element class='FamilyInstance' id='{id}' name='Stud' category='OST_StructuralFraming' type='1'><curve from='{x} {y} 0' to='{x} {y} 3' />" +
            $"<box min='{x - 0.1} {y - 0.5} 0' max='{x + 0.1} {y + 0.5} 3' /></element>";

        public void Dispose()
        {
            Folders.ToList().ForEach(x => ConfigAppDomain.SetValue(x, null));
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Invokes a command's private static job with the UI application and casts its return
        /// value to Result.
        /// </summary>
        private Result Run(Type command, string job) =>
            (Result)command.GetMethod(job, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { _uiDoc.Application });

        /// <summary>
        /// The tags and dimensions drawn in each makeshift view of the host, by view kind and name.
        /// </summary>
        private (RevitAssemblyViewType Kind, string Name, IndependentTag[] Tags, Dimension[] Dimensions)[] Annotations(int host) =>
            DetailViewMakeshiftAssemblyUtils.GroupMakeshiftViewsByHost(_uiDoc.Document)[_uiDoc.Document.GetElement(new ElementId(host)).UniqueId].Select(view =>
            {
                // Only elements owned by the view are collected, which is where its tags and
                // dimensions are found.
                var owned = new FilteredElementCollector(_uiDoc.Document, view.Id).OwnedByView(view.Id).ToElements();
                return (AssemblyViewConfigItem.GetViewType(view), view.Name, owned.OfType<IndependentTag>().ToArray(), owned.OfType<Dimension>().ToArray());
            }).ToArray();

        /// <summary>
        /// Rounding to six places keeps floating point noise out of the equality checks.
        /// </summary>
        private static double[] Values(Dimension[] dimensions) => dimensions.Select(x => Math.Round(x.Value.Value, 6)).OrderBy(x => x).ToArray();

        /// <summary>
        /// Distinct collapses repeated references to one element, so a width dimension yields its
        /// stud's single id.
        /// </summary>
        private static int[] Ids(Dimension dimension) => dimension.References.Cast<Reference>().Select(x => x.ElementId.IntegerValue).Distinct().OrderBy(x => x).ToArray();

        /// <summary>
        /// Each view is named by the wall's mark, then its own name, tags the two studs of its wall
        /// once, and dimensions each stud's width (its depth in the sections) and the total over both.
        /// </summary>
        private void AssertOneSetPerView(int host, int[] studs, double frontTotal)
        {
            var views = Annotations(host);
            // Each wall has six views, named by the wall's mark and the view name, compared after
            // sorting by name.
            Assert.Equal(new[] { "Detail Section A", "Detail Section B", "Elevation Back", "Elevation Front", "Elevation Top", "Plan Detail" }.Select(x => $"W{host} - {x}"),
                views.Select(x => x.Name).OrderBy(x => x));
            foreach (var view in views)
            {
                Assert.Equal(studs, view.Tags.Select(x => x.TaggedLocalElementId.IntegerValue).OrderBy(x => x));
                Assert.All(view.Tags, x => Assert.Equal(2, x.GetTypeId().IntegerValue));
                // Sorted by length and then by first id, the expected order is each stud's own
                // dimension and then the total over both.
                Assert.Equal(new[] { new[] { studs[0] }, new[] { studs[1] }, studs }, view.Dimensions.Select(Ids).OrderBy(x => x.Length).ThenBy(x => x[0]));
            }
            // In the front elevation, studs at x 2 and 8 give widths of 0.2 and a total of 6.2,
            // measured from 1.9 to 8.1.
            Assert.Equal(new[] { 0.2, 0.2, frontTotal }, Values(views.Single(x => x.Kind == RevitAssemblyViewType.ElevationFront).Dimensions));
            // In both sections every value is the stud depth of 1, and the total is 1 too, because
            // both studs span the same y range.
            Assert.All(views.Where(x => x.Kind == RevitAssemblyViewType.DetailSectionA || x.Kind == RevitAssemblyViewType.DetailSectionB),
                x => Assert.Equal(new[] { 1.0, 1, 1 }, Values(x.Dimensions)));
        }

        [Fact]
        public void CreatingTagsAndDimensionsTheStudsEachViewShowsByTheViewsSetups()
        {
            // One stud of each wall is selected, and views are expected for both walls.
            _uiDoc.Selection.SetElementIds(new[] { new ElementId(31), new ElementId(33) });

            Assert.Equal(Result.Succeeded, Run(typeof(CommandCreateMakeshiftAssemblyViews), "CreateViews"));

            AssertOneSetPerView(20, new[] { 30, 31 }, 6.2);
            AssertOneSetPerView(21, new[] { 32, 33 }, 6.2);
        }

        [Fact]
        public void UpdatingTheReopenedModelAfterAStudMovedRedrawsOneSetOfTagsAndDimensionsAtItsNewPlace()
        {
            _uiDoc.Selection.SetElementIds(new[] { new ElementId(31), new ElementId(33) });
            Run(typeof(CommandCreateMakeshiftAssemblyViews), "CreateViews");
            // Reopening makes the update run on a model read back, not on the objects just
            // created.
            _uiDoc = new UIDocument(TestModels.Reopen(_uiDoc.Document));
            _uiDoc.Selection.SetElementIds(new[] { new ElementId(31), new ElementId(33) });
            // Moving stud 30 from x 2 to 3 shrinks wall 20's total to 5.2 (from 2.9 to 8.1) and
            // leaves wall 21 at 6.2.
            ElementTransformUtils.MoveElement(_uiDoc.Document, new ElementId(30), new XYZ(1, 0, 0));

            Assert.Equal(Result.Succeeded, Run(typeof(CommandUpdateMakeshiftAssemblyViews), "UpdateViews"));

            AssertOneSetPerView(20, new[] { 30, 31 }, 5.2);
            AssertOneSetPerView(21, new[] { 32, 33 }, 6.2);
            // Stud 30's tag sits at the stud's new x of 3.
            Assert.All(Annotations(20), x => Assert.Equal(3, ((LocationPoint)x.Tags.Single(t => t.TaggedLocalElementId.IntegerValue == 30).Location).Point.X, 6));
        }
    }
}
