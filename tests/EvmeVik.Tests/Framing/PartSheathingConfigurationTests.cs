/*
 * Tests the view models behind the part and sheathing configuration trees. The nodes that
 * PartOrSheathingConfigurationTreeWindowVM builds are checked by TAG and visibility, and the Data
 * of each tab is checked against the settings object passed to its constructor. One test switches
 * GLOBAL_STATE to a floor host and restores it in a finally block. The last two tests cover hover
 * images on a tab and the precedence rules of PartConnectionSettings split options.
 */
using System.Linq;
using Ac.Mui;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
using EvmeVik.Revit.FramingExtensions4D;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.Model;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Each tree test builds its window VM over a fresh settings VM and checks the bindings by
    /// reference.
    /// </summary>
    public class PartSheathingConfigurationTests
    {
        /// <summary>
        /// Gets a node's tab providers as TreeViewTabProviderBase; the cast fails if any provider
        /// is of another type.
        /// </summary>
        private static TreeViewTabProviderBase[] Tabs(TreeViewNodeProvider node)
        {
            return node.TabsProvider.Cast<TreeViewTabProviderBase>().ToArray();
        }

        [Fact]
        public void SheathingTreeBindsEachTabToItsSideOfTheCallersSettings()
        {
            var settings = new SheathingConfigurationVM();
            var vm = new PartOrSheathingConfigurationTreeWindowVM<SheathingConfigurationVM>(settings);

            // There are ten nodes, and "LOutterCornerInner" is the TAG of both node 5 and node 6.
            Assert.Equal(new[] { "SheatingDimensions", "SheathingLayout", "DivisionProfile", "SheathingMark", "Opening", "LOutterCornerInner", "LOutterCornerInner", "FConnection", "TConnection", "SheathingCncNailing" },
                vm.TreeNodes.Select(n => n.TAG));
            // Layout and division profile edit the same inner/outer objects.
            Assert.Same(Tabs(vm.TreeNodes[1])[0].Data, Tabs(vm.TreeNodes[2])[0].Data);
            var l = settings.LConnectionSettings;
            // Node 5's tabs are bound in this order: outer corner inner sheathing, inner corner
            // inner, outer corner outer, inner corner outer.
            Assert.Equal(new object[] { l.OuterCornerInnerSheatingSettings, l.InnerCornerInnerSheatingSettings, l.OuterCornerOuterSheatingSettings, l.InnerCornerOuterSheatingSettings },
                Tabs(vm.TreeNodes[5]).Select(t => t.Data));
            // The T page shows the corner settings of the T set, captioned as connected walls.
            Assert.Same(settings.TConnectionSettings.Settings, Tabs(vm.TreeNodes[8]).Single().Data);
            var t = settings.TConnectionSettings.Settings.LConnectionFirstLayerSettings;
            // The T set's first layer gets its caption from localization, and its image key is T1.
            Assert.Equal(Localization.GetString("globalCaptionTConnectedWall"), t.DisplayName);
            Assert.Equal("T1", t.DisplayImage);
            Assert.Equal(Localization.GetString("globalCaptionInnerSheating"), settings.AdditionalOpeningOffsets.InnerSheathing.DisplayName);
            // The last node, CNC nailing, is shown only as far as GLOBAL_SETTINGS.OPEN_ALL_TREE
            // allows.
            Assert.Equal(GLOBAL_SETTINGS.OPEN_ALL_TREE, vm.TreeNodes[9].IsVisible);
        }

        [Fact]
        public void PartTreeOfAFloorHidesTheJoinPagesTakesFloorPicturesAndCreatesMissingSplitSettings()
        {
            // FRAME_HOST_TYPE is static, so the saved value is put back in finally to keep other
            // tests on their own host type.
            var saved = GLOBAL_STATE.FRAME_HOST_TYPE;
            GLOBAL_STATE.FRAME_HOST_TYPE = FrameHostType.FloorFrame;
            try
            {
                var settings = new PartConfigurationVM();
                var vm = new PartOrSheathingConfigurationTreeWindowVM<PartConfigurationVM>(settings);

                // For a floor host, nodes 5, 6 and 8 are hidden, and node 9 follows OPEN_ALL_TREE.
                Assert.Equal(new[] { true, true, true, true, true, false, false, true, false, GLOBAL_SETTINGS.OPEN_ALL_TREE }, vm.TreeNodes.Select(n => n.IsVisible));
                // The window VM creates SplitS when the settings lack it.
                Assert.NotNull(settings.SplitSettings.SplitS);
                Assert.Same(settings.SplitSettings, Tabs(vm.TreeNodes[1])[1].Data);
                // Floor hosts take their images from the ImagesFloorWood folder.
                Assert.Contains("NonSheathingParts\\ImagesFloorWood\\Tree\\OpeningTree.png", vm.TreeNodes[4].ImageResourceName);
                Assert.Contains("NonSheathingParts\\ImagesFloorWood\\Tabs\\Opening\\Sheathing_OpeningTree_Tab1_2D.png", Tabs(vm.TreeNodes[4])[0].TabInnerImage);
                // Only the start-end tab of the free end page follows the visibility of the joins.
                Assert.Equal(new[] { false, true, true }, Tabs(vm.TreeNodes[7]).Select(t => t.IsVisible));
            }
            finally
            {
                GLOBAL_STATE.FRAME_HOST_TYPE = saved;
            }
        }

        [Fact]
        public void HoveredGroupPicksTheTabPicturesAndLeavingRestoresThem()
        {
            var settings = new SheathingConfigurationVM();
            // InitDisplayAttributes assigns the image keys of the T groups; the hover step below
            // relies on the second layer's key being T2.
            settings.TConnectionSettings.InitDisplayAttributes();
            // The tab combines a base path and a name prefix into image names of the form base +
            // prefix + "_2D" or "_3D" + ".png".
            var tab = new GenericMouseMoveChangeImageTabProviderBase("t", "T", "pack://x\\Tabs\\T\\", "TConnectionTree_Tab1");

            tab.MouseEnterCommand.Execute(settings.TConnectionSettings.Settings.LConnectionSecondLayerSettings);
            // Hovering the second-layer group adds its key to the 2D name:
            // TConnectionTree_Tab1_2D_T2.png.
            Assert.Equal("pack://x\\Tabs\\T\\TConnectionTree_Tab1_2D_T2.png", tab.TabInnerImage);
            // The 3D image takes no group key.
            Assert.Equal("pack://x\\Tabs\\T\\TConnectionTree_Tab1_3D.png", tab.TabOutterImage);
            tab.MouseEnterCommand.Execute("not a group");
            // An argument that is not a group leaves the hover images as they were.
            Assert.EndsWith("_2D_T2.png", tab.TabInnerImage);
            tab.MouseLeaveCommand.Execute(null);
            // Leaving the tab restores the 2D image without a key.
            Assert.Equal("pack://x\\Tabs\\T\\TConnectionTree_Tab1_2D.png", tab.TabInnerImage);
        }

        [Fact]
        public void SplitByStudNumberTakesPrecedenceOverSplitByOffsetFromTheEnd()
        {
            // An offset of 500 from the end, with no stud position, counts as a predefined split.
            var c = new PartConnectionSettings { SplitWithOffsetFromEnd = 500 };
            Assert.True(c.HasPreDefinedSplitPositionWithOffsetFromEnd());
            Assert.True(c.IsSplitWithOffsetFromEndEnabled);

            c.SplitAtStudPossition = 3;
            // Once a stud position is set, the offset split reports off even though its value is
            // still 500.
            Assert.False(c.HasPreDefinedSplitPositionWithOffsetFromEnd());
            Assert.False(c.IsSplitWithOffsetFromEndEnabled);
            Assert.True(c.HasPreDefinedSplitPositionByStudNumberOrOffset());

            c.SplitAtStudPossition = 0;
            c.SplitWithOffsetFromEnd = 0;
            // With both values at 0, no predefined split remains.
            Assert.False(c.HasPreDefinedSplitPositionByStudNumberOrOffset());
            Assert.True(SplitVerticalyNearOpeningType.OnOpeningSide.IsSplitRequired());
            // OnOpeningSide requires a split but no nearest element.
            Assert.False(SplitVerticalyNearOpeningType.OnOpeningSide.IsNearestElementRequired());
        }
    }
}
