using System;
using System.IO;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using EvmeVik.Revit.FramingExtensions4D.Classes.XmlConfigurations;
using EvmeVik.Utilities.AppDomainUtils;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// A workshop drawing configuration saved by Persist is found again by name through
    /// AssemblyViewConfigRepository, which reads the workshop configurations folder.
    /// </summary>
    public class WorkshopConfigurationPersistTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;

        public WorkshopConfigurationPersistTests()
        {
            ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsD25.MainTool.SpecialFolderForUserSpecificFiles", _folder);
            ConfigAppDomain.SetValue("ApplicationData_SubProductD25_HACK", Path.Combine(_folder, "Workshop Configurations"));
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            File.WriteAllText(path, "<model title='Workshop' units='METRIC' />");
            _doc = TestModels.Load(path);
        }

        public void Dispose()
        {
            ConfigAppDomain.SetValue("ApplicationData_SubProductD25_HACK", null);
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void APersistedConfigurationIsReadBackByNameThroughTheRepository()
        {
            var configuration = new DefaultWorkShopmanager(_doc) { ConfigurationName = "Walls" };
            Assert.True(configuration.Persist());

            var read = AssemblyViewConfigRepository.GetConfigByName(_doc, "Walls");
            Assert.NotNull(read);
            Assert.Equal(configuration.GUID, read.GUID);
            Assert.Equal(configuration.AssemblyViewsConfig.AssemblyViewConfigItems.Count, read.AssemblyViewsConfig.AssemblyViewConfigItems.Count);
        }
    }
}
