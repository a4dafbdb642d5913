/*
 * Points the user-specific files folder at a fresh temporary path and loads a metric model holding
 * only two dimension types. The test reads configurations from a new repository over that empty
 * folder. It prepares the default configuration for the document with InitForDisplayingInForms
 * before building the window view model. It then changes settings on the configuration object and
 * reads the results back from it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.FramingDimensionConfig;
using EvmeVik.Utilities.AppDomainUtils;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// The workshop drawing configuration (CommandWorkshopDrawingConfiguration) opens its frame
    /// dimensioning window on FrameDimensionConfigRepository; the manager prepares each
    /// configuration for the document and the window's view model copies the framing front to the
    /// other views when the tab changes.
    /// </summary>
    public class WorkshopDrawingConfigurationTests : IDisposable
    {
        /// <summary>
        /// These two types are the only dimension types the configuration can list; in the model,
        /// Linear comes before Bold.
        /// </summary>
        private const string Model = @"<model title='Frames' units='METRIC'>
  <element class='DimensionType' id='1' name='Linear' />
  <element class='DimensionType' id='2' name='Bold' />
</model>";

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;

        public WorkshopDrawingConfigurationTests()
        {
            ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsD25.MainTool.SpecialFolderForUserSpecificFiles", _folder);
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            File.WriteAllText(path, Model);
            _doc = TestModels.Load(path);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void AnEmptyStoreGetsTheDefaultWhoseViewsTakeTheFramingFrontDimensionType()
        {
            // The folder holds no saved configurations, so the repository returns the single
            // predefined default; a second repository returns the same single entry.
            var config = new FrameDimensionConfigRepository().GetConfigBaseInfo().Single();
            Assert.Equal("Default Configuration", config.ConfigurationName);
            Assert.True(config.IsPedefinedConfig);
            Assert.Single(new FrameDimensionConfigRepository().GetConfigBaseInfo());

            config.InitForDisplayingInForms(_doc);
            var vm = new FrameDimensionConfigTreeWindowVm(config);
            // After InitForDisplayingInForms the document's types are listed by name, Bold before
            // Linear, whatever their order in the model.
            Assert.Equal(new[] { "Bold", "Linear" }, config.NailerConfig.ViewGraphicsConfig.DimensionType.AllTemplates.Select(x => x.Name));
            Assert.Equal(4, vm.TreeNodes.Single().TabsProvider.Count);

            config.FramingFrontConfig.ViewGraphicsConfig.DimensionType.TemplateName = "Linear";
            // The copy is called through the view model's SAS member and changes the configuration
            // object itself, as the sheeting top check shows.
            vm.SAS.CopyFramingFrontToOthers();
            Assert.Equal("Linear", config.SheetingTopConfig.ViewGraphicsConfig.DimensionType.TemplateName);

            config.SheetingFrontConfig.ViewGraphicsConfig.DimensionFrameAndSheeting = true;
            // The sheeting front picture changes as soon as DimensionFrameAndSheeting is set, with
            // no further call.
            Assert.EndsWith("SheetingDimensions.png", config.SheetingFrontConfig.IMAGE);
        }
    }
}
