/*
 * Points the user-specific files folder at a per-test temporary path and saves one tagging
 * configuration through the repository. It then checks what SetAllDimensioningAndTaggingTemplates
 * gives a smart view item that started with no templates. Dispose deletes that folder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using EvmeVik.Utilities.AppDomainUtils;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Smart view items are offered the saved tagging setups, after "none", and get a
    /// dimensioning choice when they had none.
    /// </summary>
    public class SmartViewTaggingTemplatesTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());

        public SmartViewTaggingTemplatesTests()
        {
            // Set in the constructor, before any repository call the test makes.
            ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsD25.MainTool.SpecialFolderForUserSpecificFiles", _folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ItemsGetTheSavedTaggingSetupsAndADimensioningChoice()
        {
            var saved = new TaggingConfiguration { Name = "Studs" };
            TaggingRepository.GetRepository().Save(saved);
            var item = new SmartViewConfigItem();
            var config = new SmartViewConfig { AssemblyViewConfigItems = new ObservableCollection<SmartViewConfigItem> { item } };

            config.SetAllDimensioningAndTaggingTemplates(new List<GuidAndName> { new GuidAndName("d1", "Dims") });

            // Exactly two entries come back: the GUID "-1" first, then the saved setup's ID. The
            // folder is new, so the setup saved here is the only one.
            Assert.Equal(new[] { "-1", saved.ID.ToString() }, item.TaggingTemplate.AllTemplates.Select(x => x.GUID));
            Assert.NotNull(item.DimensioningTemplate);
        }
    }
}
