/*
 * Builds the smart assemblies tree window view model over a settings view model. It checks that
 * node visibility and tab pictures follow that same settings object. The Tab helper finds tab
 * providers by type. Each picture is read after a setting changes, so the assertions show that the
 * pictures reflect changes made after the window view model was built.
 */
using System.Linq;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
using EvmeVik.Revit.FramingExtensions4D.Forms;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    public class SmartAssembliesTreeTests
    {
        /// <summary>
        /// Flattens every node's tab providers and returns the first of type T; First throws when
        /// no node offers that provider.
        /// </summary>
        private static T Tab<T>(SmartAssembliesTreeWindowVM vm) where T : TreeViewTabProviderBase
        {
            return vm.TreeNodes.SelectMany(n => n.TabsProvider).OfType<T>().First();
        }

        [Fact]
        public void TreeHidesOldOptionsAndTabPicturesFollowTheSettingsAsTheyChange()
        {
            var settings = new SmartAssembliesSettingsVM { HideOldUiOptions = true, PositioningRule = DimensionPositioningRules.TopLeft };
            var vm = new SmartAssembliesTreeWindowVM(settings);

            // There are seven nodes; with HideOldUiOptions set, the second, third and fifth are
            // hidden.
            Assert.Equal(new[] { true, false, false, true, false, true, true }, vm.TreeNodes.Select(n => n.IsVisible));
            Assert.EndsWith("DimensioningRulesTL.png", Tab<DimensioningRulesTabProvider>(vm).TabInnerImage);

            settings.DimesnionPrioritys.Priority.First(x => x.Item == DimensionableItemType.Openings).IsSelected = true;
            // Selecting the openings priority changes the priority tab's outer picture, which is
            // the one read here.
            Assert.EndsWith("DimensionPrioritySideOO.png", Tab<DimensionPriorityTabProvider>(vm).TabOutterImage);

            var notes = settings.DimesnionPrioritys.NotePositioningSettings;
            notes.NoteUnderlineTop = true;
            notes.JoinDimensionCorners = true;
            Assert.EndsWith("NotePositioningC.png", Tab<NotePositioningTabProvider>(vm).TabInnerImage);
            notes.PutNoteUnderlines = true;
            // Also setting PutNoteUnderlines turns the picture from NotePositioningC into
            // NotePositioningTC.
            Assert.EndsWith("NotePositioningTC.png", Tab<NotePositioningTabProvider>(vm).TabInnerImage);

            settings.MainElementPriorities.Priorities.First(x => x.Side == MainElementSide.Back).IsSelected = true;
            settings.MainElementPriorities.Priorities.First(x => x.Side == MainElementSide.Front).IsSelected = true;
            // Both the back and front sides are selected before the picture is read, giving the FB
            // file name.
            Assert.EndsWith("CommonDimensioningFB.png", Tab<CommonDimensioningInViewTabProvider>(vm).TabInnerImage);
        }
    }
}
