using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories;
using EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions.SmartDimensionsIntegration;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using EvmeVik.Revit.FramingExtensions4D.Classes.XmlConfigurations;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
using EvmeVik.Utilities.AppDomainUtils;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// The smart assemblies configuration window (CommandSmartAssembliesConfiguration) starts from
    /// the built-in setups, and ConfigManagerWorkShop.InitDimensionTypes fills each with the
    /// document's types and the smart dimension configurations and keeps the smart dimensions
    /// priority item in step with the configuration chosen. The manager holds the window (WPF, not
    /// loadable under Mono), so its steps are taken here one by one on the setups it reads.
    /// </summary>
    public class SmartAssembliesConfigurationTests : IDisposable
    {
        private const string Model = @"<model title='Setups' units='METRIC'>
  <element class='DimensionType' id='1' name='Linear' />
  <element class='DimensionType' id='2' name='Bold' />
  <element class='TextNoteType' id='3' name='Note 2.5' />
</model>";

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;

        public SmartAssembliesConfigurationTests()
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

        private static DimensionPriorityItem SmartDimensionsItem(SmartAssembliesSettingsVM setup) =>
            setup.DimesnionPrioritys.Priority.Single(x => x.Item == DimensionableItemType.SmartDimensions);

        [Fact]
        public void BuiltInSetupsAreStoredAndTheSmartDimensionsItemFollowsTheChosenConfiguration()
        {
            new ConfigurationFileRepository<MeasureConfiguration>(SmartDimensionConfigurationRepository.GetPath()).Save(new MeasureConfiguration { Name = "Walls" });
            SmartAssembliesCache.CreateDefaultConfigurations();

            var setups = AssemblyWorkshopConfigRepository.GetRepository().GetConfigBaseInfo();
            var templates = SmartDimensionsInSmartAssembliesConfigurationRepository.LoadAvailableConfigurations();
            foreach (var x in setups)
            {
                x.DimesnionPrioritys.DimensionTextNoteType.SetAllTemplates<TextNoteType>(_doc, DimensionTypeConfigItem.GetAllTextNoteTypesInProject(_doc));
                x.CommonDimensionType.SetAllTemplates<DimensionType>(_doc, DimensionTypeConfigItem.GetAllDimensionTypesInProject(_doc));
                x.DimesnionPrioritys.Priority.Find(y => y.Item == DimensionableItemType.TotalDimenison).IsEnabled = false;
                x.SmartDimensionSettings.SetAllTemplates(templates);
                x.DimesnionPrioritys.WireSmartDimensionOnOffChanged();
                x.SmartDimensionSettings.DimensionsComboboxVm._currentItemChangedCallback = x.DimesnionPrioritys.UseSmartDimensionsConfigurationChanged;
                x.DimesnionPrioritys.SmartDimensionItemOnOffChangeCallback = x.SmartDimensionSettings.DimensionsComboboxVm.PriorityItemSmartDimensionsOnOffChanged;
                x.DimesnionPrioritys.UseSmartDimensionsConfigurationChanged(x.SmartDimensionSettings.DimensionsComboboxVm);
            }
            var example = setups.Single(x => x.ConfigurationName == "Example");
            var withSdim = setups.Single(x => x.ConfigurationName == "Example with Sdim");

            Assert.True(withSdim.IsPedefinedConfig);
            Assert.Equal(3, withSdim.MainElementPriorities.Priorities.Count);
            Assert.Equal(new[] { "<None>", "Walls" }, withSdim.SmartDimensionSettings.DimensionsComboboxVm.AllConfigurations.Select(x => x.Name));
            Assert.Equal("Walls", withSdim.SmartDimensionSettings.DimensionsComboboxVm.CurrentItem.Name);
            Assert.True(SmartDimensionsItem(withSdim).IsEnabled);
            Assert.False(SmartDimensionsItem(example).IsEnabled);
            Assert.False(withSdim.DimesnionPrioritys.Priority.Single(x => x.Item == DimensionableItemType.TotalDimenison).IsEnabled);
            Assert.Equal("Bold", withSdim.CommonDimensionType.TemplateName);
            Assert.Equal("Note 2.5", withSdim.DimesnionPrioritys.DimensionTextNoteType.TemplateName);

            // Switching the item on chooses the first configuration; choosing none switches it off.
            SmartDimensionsItem(example).IsEnabled = true;
            Assert.Equal("Walls", example.SmartDimensionSettings.DimensionsComboboxVm.SelectedConfiguration.Name);
            var dimensions = withSdim.SmartDimensionSettings.DimensionsComboboxVm;
            dimensions.CurrentItem = dimensions.AllConfigurations[0];
            Assert.False(SmartDimensionsItem(withSdim).IsEnabled);
            Assert.Null(dimensions.SelectedConfiguration);
        }
    }
}
