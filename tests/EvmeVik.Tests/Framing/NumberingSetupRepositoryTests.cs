/*
 * Tests NumberingSetupRepository against configurations saved in a per-test temp folder. The
 * constructor points the user-specific folder setting of ConfigAppDomain at that folder. Each test
 * persists NumberingSetupConfiguration objects and then asks GetRepository to load them. The
 * asserts show how obsolete sort options become entries in the sort-string lists, how short lists
 * are padded to three entries of "-1", and that an empty folder leads to a Default configuration
 * being written to disk.
 */
using System;
using System.IO;
using System.Linq;
using EvmeVik.Common.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark.Numbering;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Utilities.AppDomainUtils;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Loading numbering setups saved by older versions: obsolete options move into free
    /// sort-string slots, short lists are padded from the default.
    /// </summary>
    public class NumberingSetupRepositoryTests : IDisposable
    {
        /// <summary>
        /// A new GUID folder per test instance starts every test with no saved configurations.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());

        public NumberingSetupRepositoryTests()
        {
            // The repository's paths resolve under this folder while the test runs, so nothing
            // outside the temp folder is read or written.
            ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsD25.MainTool.SpecialFolderForUserSpecificFiles", _folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ASelectedObsoleteOptionTakesTheFirstFreeSlotAndShortListsArePadded()
        {
            // Two obsolete options are saved: SortStrFramingById selected and
            // SortStrConnectionsByMark not selected. WritePossitionForCncMark stays as it is.
            var old = new NumberingSetupConfiguration { Name = "Old" };
            old.SortAndNumbering.Items.Add(new SelectItemModel<SortAndNumberingType>(SortAndNumberingType.SortStrFramingById, true));
            old.SortAndNumbering.Items.Add(new SelectItemModel<SortAndNumberingType>(SortAndNumberingType.SortStrConnectionsByMark, false));
            old.SortAndNumbering.Items.Add(new SelectItemModel<SortAndNumberingType>(SortAndNumberingType.WritePossitionForCncMark, true));
            // The framing sort string holds "mark" plus one None slot, and the connections sort
            // string holds only a None slot.
            old.SortStrFamings.Items.Add(new SelectItemModel<DisplayModel>(new DisplayModel("mark", "Mark"), true));
            old.SortStrFamings.Items.Add(new SelectItemModel<DisplayModel>(DisplayModel.GetNone(), false));
            old.SortStrConnections.Items.Add(new SelectItemModel<DisplayModel>(DisplayModel.GetNone(), false));
            old.Persist("");

            // Single fails if more than the one saved configuration, or none, is loaded.
            var loaded = NumberingSetupRepository.GetRepository(null).Configurations.Single().Item;

            // Both obsolete options are removed from SortAndNumbering; only
            // WritePossitionForCncMark is left.
            Assert.Equal(SortAndNumberingType.WritePossitionForCncMark, Assert.Single(loaded.SortAndNumbering.Items).Item);
            // The selected SortStrFramingById fills the first None slot, at index 1, with the id
            // shown here, and the list is padded to three with "-1".
            Assert.Equal(new[] { "mark", "abe77aad-2476-403a-b8d7-c8371bbed898", "-1" }, loaded.SortStrFamings.Items.Select(x => x.Item.Id));
            // The migrated slot keeps the selected state of the obsolete option.
            Assert.True(loaded.SortStrFamings.Items[1].IsSelected);
            // SortStrConnectionsByMark was not selected, so it takes no slot; the connections list
            // is only padded to three "-1" entries.
            Assert.Equal(new[] { "-1", "-1", "-1" }, loaded.SortStrConnections.Items.Select(x => x.Item.Id));
            Assert.Single(loaded.SortParts.Items);
        }

        [Fact]
        public void AMigratedSlotIsNotSharedWithAnotherPaddedConfig()
        {
            // "Old" needs a migration; "Plain" has only "mark" and needs nothing but padding.
            var old = new NumberingSetupConfiguration { Name = "Old" };
            old.SortAndNumbering.Items.Add(new SelectItemModel<SortAndNumberingType>(SortAndNumberingType.SortStrFramingById, true));
            old.SortStrFamings.Items.Add(new SelectItemModel<DisplayModel>(new DisplayModel("mark", "Mark"), true));
            old.Persist("");
            var plain = new NumberingSetupConfiguration { Name = "Plain" };
            plain.SortStrFamings.Items.Add(new SelectItemModel<DisplayModel>(new DisplayModel("mark", "Mark"), true));
            plain.Persist("");

            var loaded = NumberingSetupRepository.GetRepository(null).Configurations.Single(x => x.Item.Name == "Plain").Item;

            // Plain is padded with "-1" and does not contain the id that Old's migration placed,
            // so the padding is not shared between configurations.
            Assert.Equal(new[] { "mark", "-1", "-1" }, loaded.SortStrFamings.Items.Select(x => x.Item.Id));
            Assert.Equal(new[] { true, false, false }, loaded.SortStrFamings.Items.Select(x => x.IsSelected));
        }

        [Fact]
        public void WithNothingSavedTheDefaultIsWritten()
        {
            // The folder is empty, so there is nothing to load.
            var repository = NumberingSetupRepository.GetRepository(null);

            Assert.Equal("Default", repository.Configurations.Single().Item.Name);
            // The Default configuration is also written to disk as Default.xml under the config
            // path.
            Assert.True(File.Exists(Path.Combine(NumberingSetupRepository.GetPathToConfigs(), "Default.xml")));
        }
    }
}
