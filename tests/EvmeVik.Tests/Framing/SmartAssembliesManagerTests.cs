/*
 * Writes a small XML model of two walls, their assemblies, studs and section views into a per-test
 * temporary folder and loads it with TestModels.Load. It also points every folder key named by
 * MakeshiftAssemblyTagsTests.Folders at that folder. The update tests go through UpdateCopies,
 * which persists an instance configuration on assembly 60, ties free view 81 to assembly 61,
 * selects 61 and invokes the command's private static UpdateCopies by reflection. Afterwards they
 * read elements back by id through Get. The last test queries new members directly without running
 * the command.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Manager;
using EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions.SmartDimensionsIntegration;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using EvmeVik.Revit.FramingExtensions4D.Commands;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using EvmeVik.Utilities.AppDomainUtils;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Assemblies 60 (wall 20, mark W-1, owns view 80: the main one) and 61 (wall 21, mark W-2,
    /// free view 81) of type 70; wall 20 is framed with studs 30 and 31 (31 excluded from
    /// assemblies), neither in the assembly; studs 32 and 33 (0.2 wide) are members of 61.
    /// </summary>
    public class SmartAssembliesManagerTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID folder for each test instance keeps the model and configuration files of
        /// separate runs apart.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;

        public SmartAssembliesManagerTests()
        {
            Directory.CreateDirectory(_folder);
            // Every folder key is set before the model loads; Dispose sets each one back to null.
            MakeshiftAssemblyTagsTests.Folders.ToList().ForEach(x => ConfigAppDomain.SetValue(x, _folder));
            string path = Path.Combine(_folder, "model.xml");
            // Stud 31 carries the exclusion parameter set to 1, and assembly 61 carries the
            // main-assembly parameter set to 1. Only view 80 has an owner, assembly 60.
            File.WriteAllText(path, "<model title='Assemblies'>" +
                "<element class='ElementType' id='70' name='Old' category='OST_Assemblies' />" +
                "<element class='WallType' id='5' name='Basic' kind='Basic' />" +
                "<element class='FamilySymbol' id='1' name='Stud' category='OST_StructuralFraming' />" +
                "<element class='FamilyInstance' id='30' name='Stud' category='OST_StructuralFraming' type='1' />" +
                "<element class='FamilyInstance' id='31' name='Stud' category='OST_StructuralFraming' type='1'><param name='FM Exclude From Assembly' storage='Integer'>1</param></element>" +
                Stud(32, 2) + Stud(33, 8) + "<element class='DimensionType' id='4' name='Linear' />" +
                Wall(20, "W-1", 60) + Wall(21, "W-2", 61) +
                "<element class='AssemblyInstance' id='60' name='Old' category='OST_Assemblies' type='70' />" +
                "<element class='AssemblyInstance' id='61' name='Old' category='OST_Assemblies' type='70'><param name='FM Main Assembly' storage='Integer'>1</param></element>" +
                "<element class='ViewSection' id='80' name='Front' category='OST_Views' viewType='Section' owner='60' />" +
                "<element class='ViewSection' id='81' name='Free' category='OST_Views' viewType='Section' />" +
                "</model>");
            _doc = TestModels.Load(path);
        }

        /// <summary>
        /// Each wall's box spans y from id to id+1, so wall 20 lies at y 20 to 21 and wall 21 at 21
        /// to 22, each 10 long and 3 high. Only wall 20 gets the entity whose Members field lists
        /// studs 30 and 31.
        /// </summary>
        private static string Wall(int id, string mark, int assembly) =>
            $"<element class='Wall' id='{id}' name='Wall' category='OST_Walls' type='5' assembly='{assembly}'><box min='0 {id} 0' max='10 {id + 1} 3' /><param builtin='ALL_MODEL_MARK' storage='String'>{mark}</param>" +
            (id == 20 ? "<entity schema='5b0f6a8e-3c1d-4e57-9a0b-7d2f8c41e6a3'><field name='Layers'><item>Frame</item></field><field name='Configurations'><item>Stud 400</item></field><field name='Members'><item>30 31</item></field></entity>" : "") +
            "</element>";

        /// <summary>
        /// Each stud stands vertically at x on y 21.5, inside wall 21's box. Its box is 0.2 wide in
        /// x: stud 32 at x 2 spans 1.9 to 2.1, the 0.2 width the dimension test expects.
        /// </summary>
        private static string Stud(int id, double x) =>
            $"<element class='FamilyInstance' id='{id}' name='Stud' category='OST_StructuralFraming' type='1' assembly='61'><curve from='{x} 21.5 0' to='{x} 21.5 3' />" +
            $"<box min='{x - 0.1} 21 0' max='{x + 0.1} 22 3' /></element>";

        /// <summary>
        /// Returns null for a deleted element, which is how the tests check that a view is gone.
        /// </summary>
        private Element Get(int id) => _doc.GetElement(new ElementId(id));

        public void Dispose()
        {
            // Clears the folder keys before deleting the folder, so no later lookup resolves to a
            // deleted path.
            MakeshiftAssemblyTagsTests.Folders.ToList().ForEach(x => ConfigAppDomain.SetValue(x, null));
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Keeps the workshop configuration on the main assembly as an instance configuration (free
        /// front elevations, on the main assembly only or on every copy, whose item names a setup
        /// that chooses a smart dimension configuration measuring the studs' widths) and updates the
        /// copies of the selected copy by the command's job.
        /// </summary>
        private void UpdateCopies(bool viewsOnlyOnMain)
        {
            // SaveStudWidths(false) saves a smart dimension configuration; its ID and Name are
            // then selected in the setup's combobox view model.
            var dimensions = MakeshiftAssemblyTagsTests.SaveStudWidths(false);
            var setup = new SmartAssembliesSettingsVM { ConfigurationName = "Setup", GUID = Guid.NewGuid().ToString() };
            setup.SmartDimensionSettings.DimensionsComboboxVm.SelectedConfiguration = new ConfigurationNameAndGuid(dimensions.ID.ToString(), dimensions.Name);
            var configuration = new DefaultWorkShopmanager(_doc);
            // Set to false so the views come from this command run; the second test looks for the
            // copy's front elevation right after it.
            configuration.AssemblyViewsConfig.CreateDetailViewsLaterWithOtherCommand = false;
            configuration.AssemblyViewsConfig.CreateDetailViewsOnlyForPrimaryAssembly = viewsOnlyOnMain;
            // Only the front elevation item asks for a free view, but every item refers to the
            // setup by its GUID and name.
            configuration.AssemblyViewsConfig.AssemblyViewConfigItems.ForEach(x =>
            {
                x.CreateFreeView = x.AssemblieViewType == RevitAssemblyViewType.ElevationFront;
                x.DimensioningTemplate = new DimensioningConfigItem { DimensioningGUID = new GuidAndName(setup.GUID, setup.ConfigurationName) };
            });
            // The configuration is stored on assembly 60 alone, and the setup is carried in
            // DimensionConfigurations beside the items that refer to its GUID.
            new AssemblyInfo { IsInstanceConfiguration = true, Configuration = configuration, DimensionConfigurations = { setup } }.PersistOn((AssemblyInstance)Get(60));
            // Marks view 81 as a makeshift view of assembly 61 by its UniqueId; this is the free
            // view both update tests expect to be removed.
            new MakeshiftAssemblyIdentity(Get(61).UniqueId).PersistOn(Get(81));
            var uiDoc = new UIDocument(_doc);
            // The command works from the current selection, so assembly 61 is selected as the
            // copy.
            uiDoc.Selection.SetElementIds(new[] { new ElementId(61) });

            // UpdateCopies is private and static on the command, so it is found by reflection and
            // invoked with the UI application. It must return Succeeded before any assertion of
            // the calling test runs.
            Assert.Equal(Result.Succeeded, typeof(CommandCreateUpdateSmartAssemblies).GetMethod("UpdateCopies", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { uiDoc.Application }));
        }

        [Fact]
        public void UpdatingTheCopiesNamesTheTypeAfterTheMainMarkAndKeepsTheirOwnMarksFlagsAndFreeViewsByConfiguration()
        {
            UpdateCopies(true);

            // Type 70 started as "Old"; after the update it carries W-1, the mark of wall 20,
            // which hosts assembly 60.
            Assert.Equal("W-1", Get(70).Name);
            Assert.Equal("W-2", Get(21).GetMark());
            Assert.Equal(0, Get(61).LookupParameter("FM Main Assembly").AsInteger());
            // Views are kept only on the main assembly: the copy's free view goes.
            Assert.Null(Get(81));
            Assert.NotNull(Get(80));
        }

        [Fact]
        public void WithViewsOnEveryCopyTheCopysUnconfiguredFreeViewMakesWayForItsFrontElevationDimensionedByTheItemsSetup()
        {
            UpdateCopies(false);

            Assert.Null(Get(81));
            // Looks up the copy's makeshift views under its UniqueId, the key the views are
            // grouped by.
            var views = DetailViewMakeshiftAssemblyUtils.GroupMakeshiftViewsByHost(_doc)[Get(61).UniqueId];
            Assert.Equal(new[] { RevitAssemblyViewType.ElevationFront }, views.Select(x => AssemblyViewConfigItem.GetViewType(x)).ToArray());
            // Each dimension is reduced to the single element id its references share and its
            // value rounded to 6 places, then sorted so creation order does not matter. A
            // dimension referring to two elements would make Single throw.
            var dimensions = new FilteredElementCollector(_doc, views[0].Id).OwnedByView(views[0].Id).OfType<Dimension>()
                .Select(x => (x.References.Cast<Reference>().Select(r => r.ElementId.IntegerValue).Distinct().Single(), Math.Round(x.Value.Value, 6))).OrderBy(x => x);
            Assert.Equal(new[] { (32, 0.2), (33, 0.2) }, dimensions);
        }

        [Fact]
        public void TheNewMembersOfAnAssemblyAreItsHostsFrameMembersOnlyInT4rConfigurationAndNotTheExcludedOnes()
        {
            var main = (AssemblyInstance)Get(60);

            // With the first flag true, only stud 30 comes back: stud 31 is also listed among wall
            // 20's members but carries the exclusion parameter. With the flag false, nothing comes
            // back.
            Assert.Equal(new[] { 30 }, SmartAssembliesAssemblyManager.GetSmartAssembliesNewMembers(main, true, false).Select(x => x.Id.IntegerValue));
            Assert.Empty(SmartAssembliesAssemblyManager.GetSmartAssembliesNewMembers(main, false, false));
        }
    }
}
