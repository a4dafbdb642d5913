using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.MainAssembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Manager;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Assemblies 60 (wall 20, mark W-1, owns view 80: the main one) and 61 (wall 21, mark W-2,
    /// free view 81) of type 70; wall 20 is framed with studs 30 and 31 (31 excluded from
    /// assemblies), neither in the assembly.
    /// </summary>
    public class SmartAssembliesManagerTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;

        public SmartAssembliesManagerTests()
        {
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            File.WriteAllText(path, "<model title='Assemblies'>" +
                "<element class='ElementType' id='70' name='Old' category='OST_Assemblies' />" +
                "<element class='WallType' id='5' name='Basic' kind='Basic' />" +
                "<element class='FamilySymbol' id='1' name='Stud' category='OST_StructuralFraming' />" +
                "<element class='FamilyInstance' id='30' name='Stud' category='OST_StructuralFraming' type='1' />" +
                "<element class='FamilyInstance' id='31' name='Stud' category='OST_StructuralFraming' type='1'><param name='FM Exclude From Assembly' storage='Integer'>1</param></element>" +
                Wall(20, "W-1", 60) + Wall(21, "W-2", 61) +
                "<element class='AssemblyInstance' id='60' name='Old' category='OST_Assemblies' type='70' />" +
                "<element class='AssemblyInstance' id='61' name='Old' category='OST_Assemblies' type='70'><param name='FM Main Assembly' storage='Integer'>1</param></element>" +
                "<element class='ViewSection' id='80' name='Front' category='OST_Views' viewType='Section' owner='60' />" +
                "<element class='ViewSection' id='81' name='Free' category='OST_Views' viewType='Section' />" +
                "</model>");
            _doc = TestModels.Load(path);
        }

        private static string Wall(int id, string mark, int assembly) =>
            $"<element class='Wall' id='{id}' name='Wall' category='OST_Walls' type='5' assembly='{assembly}'><box min='0 {id} 0' max='10 {id + 1} 3' /><param builtin='ALL_MODEL_MARK' storage='String'>{mark}</param>" +
            (id == 20 ? "<entity schema='5b0f6a8e-3c1d-4e57-9a0b-7d2f8c41e6a3'><field name='Layers'><item>Frame</item></field><field name='Configurations'><item>Stud 400</item></field><field name='Members'><item>30 31</item></field></entity>" : "") +
            "</element>";

        private Element Get(int id) => _doc.GetElement(new ElementId(id));

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Keeps the workshop configuration on the main assembly (free front elevations, on the
        /// main assembly only or on every copy) and updates the copies from the main assembly.
        /// </summary>
        private void UpdateCopies(bool viewsOnlyOnMain)
        {
            var configuration = new DefaultWorkShopmanager(_doc);
            configuration.AssemblyViewsConfig.CreateDetailViewsLaterWithOtherCommand = false;
            configuration.AssemblyViewsConfig.CreateDetailViewsOnlyForPrimaryAssembly = viewsOnlyOnMain;
            configuration.AssemblyViewsConfig.AssemblyViewConfigItems.ForEach(x => x.CreateFreeView = x.AssemblieViewType == RevitAssemblyViewType.ElevationFront);
            new AssemblyInfo { Configuration = configuration }.PersistOn((AssemblyInstance)Get(60));
            new MakeshiftAssemblyIdentity(Get(61).UniqueId).PersistOn(Get(81));
            SmartAssembliesAssemblyManager.GenerateCreateDimensionsCallBack = (setups, tr, doc) => null;

            using (var tr = new Transaction(_doc, "Smart Assemblies"))
            {
                tr.Start();
                new SmartAssembliesAssemblyManager(new MainAssemblyAndCopies((AssemblyInstance)Get(61), FramingAssemblyManagerUtils.GetMainAssemblieByOwningViews), tr, null)
                    .MainAssemblyChanged();
                tr.Commit();
            }
        }

        [Fact]
        public void UpdatingTheCopiesNamesTheTypeAfterTheMainMarkAndKeepsTheirOwnMarksFlagsAndFreeViewsByConfiguration()
        {
            UpdateCopies(true);

            Assert.Equal("W-1", Get(70).Name);
            Assert.Equal("W-2", Get(21).GetMark());
            Assert.Equal(0, Get(61).LookupParameter("FM Main Assembly").AsInteger());
            // Views are kept only on the main assembly: the copy's free view goes.
            Assert.Null(Get(81));
            Assert.NotNull(Get(80));
        }

        [Fact]
        public void WithViewsOnEveryCopyTheCopysUnconfiguredFreeViewMakesWayForItsFrontElevation()
        {
            UpdateCopies(false);

            Assert.Null(Get(81));
            var views = DetailViewMakeshiftAssemblyUtils.GroupMakeshiftViewsByHost(_doc)[Get(61).UniqueId];
            Assert.Equal(new[] { RevitAssemblyViewType.ElevationFront }, views.Select(x => AssemblyViewConfigItem.GetViewType(x)).ToArray());
        }

        [Fact]
        public void TheNewMembersOfAnAssemblyAreItsHostsFrameMembersOnlyInT4rConfigurationAndNotTheExcludedOnes()
        {
            var main = (AssemblyInstance)Get(60);

            Assert.Equal(new[] { 30 }, SmartAssembliesAssemblyManager.GetSmartAssembliesNewMembers(main, true, false).Select(x => x.Id.IntegerValue));
            Assert.Empty(SmartAssembliesAssemblyManager.GetSmartAssembliesNewMembers(main, false, false));
        }
    }
}
