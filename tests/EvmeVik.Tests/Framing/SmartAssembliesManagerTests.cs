using System;
using System.IO;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.MainAssembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Manager;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Assemblies 60 (wall 20, mark W-1, owns view 80: the main one) and 61 (wall 21, mark W-2,
    /// free view 81) of type 70.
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
                Wall(20, "W-1", 60) + Wall(21, "W-2", 61) +
                "<element class='AssemblyInstance' id='60' name='Old' category='OST_Assemblies' type='70' />" +
                "<element class='AssemblyInstance' id='61' name='Old' category='OST_Assemblies' type='70'><param name='FM Main Assembly' storage='Integer'>1</param></element>" +
                "<element class='ViewSection' id='80' name='Front' category='OST_Views' viewType='Section' owner='60' />" +
                "<element class='ViewSection' id='81' name='Free' category='OST_Views' viewType='Section' />" +
                "</model>");
            var application = (Application)Activator.CreateInstance(typeof(Application), true);
            _doc = (Document)typeof(Document).GetMethod("Load", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { path, application });
        }

        private static string Wall(int id, string mark, int assembly) =>
            $"<element class='Wall' id='{id}' name='Wall' category='OST_Walls' assembly='{assembly}'><param builtin='ALL_MODEL_MARK' storage='String'>{mark}</param></element>";

        private Element Get(int id) => _doc.GetElement(new ElementId(id));

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void UpdatingTheCopiesNamesTheTypeAfterTheMainMarkAndKeepsTheirOwnMarksFlagsAndFreeViewsByConfiguration()
        {
            var configuration = new DefaultWorkShopmanager(_doc);
            configuration.AssemblyViewsConfig.CreateDetailViewsLaterWithOtherCommand = false;
            configuration.AssemblyViewsConfig.CreateDetailViewsOnlyForPrimaryAssembly = true;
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

            Assert.Equal("W-1", Get(70).Name);
            Assert.Equal("W-2", Get(21).GetMark());
            Assert.Equal(0, Get(61).LookupParameter("FM Main Assembly").AsInteger());
            // Views are kept only on the main assembly: the copy's free view goes.
            Assert.Null(Get(81));
            Assert.NotNull(Get(80));
        }
    }
}
