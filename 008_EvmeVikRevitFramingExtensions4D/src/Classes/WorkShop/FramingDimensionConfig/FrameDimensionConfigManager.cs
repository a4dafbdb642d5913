/*
 * Connects frame dimensioning configurations to the generic tree-configuration manager. The base
 * gets a repository of MegaDimensioningConfig objects and a factory that wraps each config in a
 * FrameDimensionConfigTreeWindowVm. After loading, every config is prepared for display against
 * the document.
 */
using System.Collections.Generic;
using EvmeVik.CommonControls.UI.TreeConfiguration.Configuration;
using EvmeVik.CommonControls.UI.TreeConfiguration;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.FramingDimensionConfig
{

    public class FrameDimensionConfigManager : GenericConfigManager<MegaDimensioningConfig, FrameDimensionConfigTreeWindowVm>
    {
        public FrameDimensionConfigManager(TreeConfigMainWindow form , Document doc , string activateConfiguration = "") : base(
                                new FrameDimensionConfigRepository(), x=>new FrameDimensionConfigTreeWindowVm(x), form , doc , activateConfiguration)
        {
        }

        protected override void OnNoConfigurationsFound(List<MegaDimensioningConfig> configsFromRepository)
        {
            // when no configurations are found then do nothing on begin
        }
        protected override void OnAllConfigurationsWasReadFromRepository(List<MegaDimensioningConfig> configsFromRepository)
        {
            // The try wraps the whole loop, so an exception from one config ends the loop and is
            // discarded, and the configs after it stay as read.
            try
            {
                foreach (var c in configsFromRepository)
                {
                    c.InitForDisplayingInForms(_doc);
                }
            }
            catch { }
        }
    }
}
