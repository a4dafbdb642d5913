/*
 * Tests the objects the framing configuration window works on, without opening the window, against
 * a small model written as XML. The constructor writes wall 20, which runs along x from 0 to 10,
 * and members 30, 31, 32 and 40 at heights 0, 3, 1 and 1.5, then loads them through TestModels.
 * Dispose deletes the file. The tests cover how a page binds to a configuration's own settings,
 * how re-raising the beam type recomputes a free end row, how a picked member finds its stored
 * additional element, and how offsets are measured and shifted.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement.Horizontal;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Joins;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using EvmeVik.Revit.FramingExtensions4D.Forms;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// What the framing configuration window edits, below the window: the pages of a
    /// configuration, its join pages re-raised, and the additional element a picked member
    /// belongs to (change additional element), with the offsets it is placed by.
    /// </summary>
    public class FramingConfigurationWindowTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own temp file name, so no two instances share a model file.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        private readonly Document _doc;

        public FramingConfigurationWindowTests()
        {
            File.WriteAllText(_path, "<model title='Frames'>" +
                "<element class='Wall' id='20' name='Wall' category='OST_Walls'><curve from='0 0 0' to='10 0 0' /><box min='0 -0.5 0' max='10 0.5 3' /></element>" +
                Member(30, "0 0 0", "10 0 0") + Member(31, "0 0 3", "10 0 3") + Member(32, "0 0 1", "10 0 1") + Member(40, "0 0 1.5", "10 0 1.5") +
                "</model>");
            _doc = TestModels.Load(_path);
        }

        /// <summary>
        /// Each member's uid is "u" followed by its id, and segments below refer to members by that
        /// uid through SegmentBeamUID.
        /// </summary>
        private static string Member(int id, string from, string to) =>
            $"<element class='FamilyInstance' id='{id}' uid='u{id}' name='Member' category='OST_StructuralFraming'><curve from='{from}' to='{to}' /></element>";

        public void Dispose()
        {
            File.Delete(_path);
        }

        [Fact]
        public void TheWindowEditsTheConfigurationsOwnSettingsAndReRaisesTheFreeEndPages()
        {
            var configuration = new FrameConfigurationInfo();
            var wpf = DefaultFrameInfoWPF.Create(configuration.CommonSettings, FrameHostType.WallFrame, null);
            // The common settings page is the single rule parameter provider of the single tree
            // tab, and it must hold the configuration's own settings object.
            var page = (CommonFramingSettingsVM)wpf.TreeTabs.Single().RuleParamProvider.Single();
            Assert.Same(configuration.CommonSettings, page.Settings);
            Assert.Same(page, wpf.CommonSettingsVm);

            // Re-raising the end type sets the side stud row for the end type as it stands.
            var free = new FJoinInfoWPF(null, true, null);
            free.CreateRuleParameters(new DefaultFrameInfo(), _doc, null, ConfigurationType.Wood);
            var sideStud = free.RuleParameters.First(x => x.Name.Contains("ruleSideStudOffset"));
            // The row's visibility is flipped here, so that the re-raise putting it back proves
            // the row was recomputed from the end type.
            var shown = sideStud.IsVisible;
            sideStud.IsVisible = !shown;
            var manager = new FJoinsVmManager();
            manager.Add(free);
            // RetrigerBeamType is private, so it is invoked by reflection and the name must match
            // exactly as spelled.
            typeof(FJoinsVmManager).GetMethod("RetrigerBeamType", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, null);
            Assert.Equal(shown, sideStud.IsVisible);
        }

        [Fact]
        public void APickedMemberFindsItsAdditionalElementStoredWithTheFrame()
        {
            // A vertical additional element whose created member is 40, starting at member 30 and
            // placed 2 from its measure segment.
            var element = new AdditionalElementCreateData { AddType = AdditionalElementType.Vertical, DistanceFromMeasureSegment = 2 };
            element.CreatedSegment.BeamIds.Add(new ElementId(40));
            element.StartSegment.SegmentBeamUID = "u30";
            var frame = new TotalFrame { FrameBeamIds = { new ElementId(30), new ElementId(40) } };
            frame.AdditionalElements.Add(element);
            // The frame is stored on wall 20 so the next step reads it back from the model, not
            // from the object built here.
            frame.PersistOn(new FramingHost(_doc.GetElement(new ElementId(20))), new HostObjectLayerInfo { Function = "Structure", Number = 2 });

            var stored = WallAndFrames.FindByMember(_doc, new ElementId(40)).Frames[0];
            var found = AdditionalHorizontalElementModify.FindByMember(stored, new ElementId(40));
            Assert.Equal(AdditionalElementType.Vertical, found.AddType);
            Assert.Equal(2, found.DistanceFromMeasureSegment);
            // Member 30 is only the start segment, not a created member, so no element is found
            // for it.
            Assert.Null(AdditionalHorizontalElementModify.FindByMember(stored, new ElementId(30)));

            // The members are found again by their ids, and their lines come from the model.
            Assert.Equal(new ElementId(30), found.StartSegment.GetSegmentBeamAndRefreshInfo(_doc, stored).Id);
            // Member 30 runs from x 0 to 10, so the second end of its line lies at x 10.
            Assert.Equal(10, found.StartSegment.SegmentLine.GetEndPoint(1).X);
            var captions = new MultiHostMiscServices.ModifyAdditionalCaptions { ModifyAdditionalStud = "stud", ModifyAdditionalHorizontal = "horizontal" };
            Assert.Equal("stud", AdditionalHorizontalElementModify.GetCaption(found.AddType, captions));
            // A type other than vertical takes the horizontal caption, shown here with diagonal.
            Assert.Equal("horizontal", AdditionalHorizontalElementModify.GetCaption(AdditionalElementType.Diagonal, captions));
        }

        [Fact]
        public void OffsetsAreMeasuredFromTheChosenMemberAndShiftedToTheConfiguredFace()
        {
            var element = new AdditionalElementCreateData();
            element.StartSegment.SegmentBeamUID = "u30";
            element.EndSegment.SegmentBeamUID = "u31";
            element.MeasureFromSegment.SegmentBeamUID = "u32";
            // Measuring from member 32 at height 1 against start member 30 at height 0 gives 1.
            // The third argument of Assert.Equal is the precision in decimal places.
            Assert.Equal(1, element.GetMeasureToDeltaInVector(_doc, new TotalFrame()), 9);
            // Counted from the top, the same member lies 2 below the upper one.
            element.NoggingSettings.Settings.Array1.ArrayDirection = ArrayFromTopBottom.FromHigherElementInPairFromTop;
            // Counted from the top, the upper member 31 at height 3 minus member 32 at height 1
            // gives 2.
            Assert.Equal(2, element.GetMeasureToDeltaInVector(_doc, new TotalFrame()), 9);
            element.MeasureFromSegment.SegmentBeamUID = "u30";
            Assert.Equal(0, element.GetMeasureToDeltaInVector(_doc, new TotalFrame()), 9);

            // A sloped frame (45°) shifts an offset measured at a face by half the layer.
            Assert.False(element.IsOffsetTypeRecalculationNeeded(Math.PI / 4, 0.2));
            element.NoggingSettings.Settings.Array1.OffsetMeasurementLevel = OffsetMeasurementLevel.NoggingSide;
            // On the external face the shift of 0.1 (half of 0.2) is added to 1. Internal
            // subtracts it, giving 0.9, and a slope of 0 leaves 1 unchanged.
            Assert.Equal(1.1, element.GetDistanceFromMeasureSegment(Math.PI / 4, 0.2, 1), 9);
            element.NoggingSettings.Settings.ExternalInternalType = ExternalInternalType.Internal;
            Assert.Equal(0.9, element.GetDistanceFromMeasureSegment(Math.PI / 4, 0.2, 1), 9);
            Assert.Equal(1, element.GetDistanceFromMeasureSegment(0, 0.2, 1), 9);
        }
    }
}
