/*
 * Tests rebuilding a stored frame with FramingUpdater and saving its settings as a configuration,
 * on the model the summary describes. The constructor builds a frame named "Stud 400" over members
 * 30 to 36. It puts studs u32 and u33 in one T join and u36 at the left end, turns coping or
 * cutting on, and persists the frame on wall 20 at layer 2. Tests read the frame back from the
 * model through Wall, so they see what was stored. Dispose deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FrameEnds.T;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using EvmeVik.Revit.FramingExtensions4D.Classes.XmlConfigurations;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;
using EvmeVik.Utilities.AppDomainUtils;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Rebuilding an edited frame (what changing a frame or a wall join ends with) and saving a
    /// frame's settings as a configuration, on a wall 10 long and 3 high with a window from 4 to
    /// 6 (height 1 to 2): plates 30 (bottom) and 31 (top), T join studs 32 (x 2) and 33 (x 5, in
    /// the window), noggings 34 (through the window) and 35 (beside it), end stud 36.
    /// </summary>
    public class FramingUpdaterTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;

        public FramingUpdaterTests()
        {
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            File.WriteAllText(path, "<model title='Frames'>" +
                "<element class='Wall' id='20' name='Wall' category='OST_Walls'><curve from='0 0 0' to='10 0 0' /><box min='0 -0.5 0' max='10 0.5 3' /></element>" +
                "<element class='FamilyInstance' id='50' name='Window' category='OST_Windows' owner='20'><box min='4 -0.5 1' max='6 0.5 2' /></element>" +
                Member(30, "0 0 0.075", "10 0 0.075", "<box min='0 -0.1 0' max='10 0.1 0.15' />") +
                Member(31, "0 0 2.925", "10 0 2.925", "<box min='0 -0.1 2.85' max='10 0.1 3' />") +
                Member(32, "2 0 0", "2 0 3", "<param name='Mark' storage='String' builtin='ALL_MODEL_MARK'></param>") +
                Member(33, "5 0 0", "5 0 3", "") + Member(34, "0 0 1.5", "10 0 1.5", "") + Member(35, "0 0 0.5", "3 0 0.5", "") +
                Member(36, "0.1 0 0", "0.1 0 3", "") + "</model>");
            _doc = TestModels.Load(path);

            // Enumerable.Range(30, 7) yields ids 30 to 36, all seven members.
            var frame = new TotalFrame { ConfigurationName = "Stud 400", FrameBeamIds = Enumerable.Range(30, 7).Select(x => new ElementId(x)).ToList() };
            frame.TJoinsManger.TJoins.Add(new TJoinInfo { StudUniqueIds = { "u32", "u33" } });
            frame.GetLeftEndFrameSegment().StudUniqueIds.Add("u36");
            frame.CommonWallFrameInfo.ToolsSettings.UseCopingOrCutting = true;
            frame.PersistOn(new FramingHost(_doc.GetElement(new ElementId(20))), new HostObjectLayerInfo { Function = "Structure", Number = 2 });
        }

        private static string Member(int id, string from, string to, string inner) =>
            $"<element class='FamilyInstance' id='{id}' uid='u{id}' name='Member' category='OST_StructuralFraming'><curve from='{from}' to='{to}' />{inner}</element>";

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Finds the wall through member 32, which reads back the frame the constructor persisted.
        /// </summary>
        private WallAndFrames Wall() => WallAndFrames.FindByMember(_doc, new ElementId(32));

        /// <summary>
        /// Z of the member's location curve at its start and at its end, used to see where a stud
        /// was cut.
        /// </summary>
        private double[] Heights(int id) => new[] { 0, 1 }.Select(i => ((LocationCurve)_doc.GetElement(new ElementId(id)).Location).Curve.GetEndPoint(i).Z).ToArray();

        [Fact]
        public void ARebuildKeepsJoinStudsAndNoggingsOutOfOpeningsCutsStudsToThePlatesAndMarksTheJoins()
        {
            var wall = Wall();
            var frame = wall.Frames[0];
            int endIndex;
            Assert.Same(frame.TJoinsManger.TJoins[0], frame.FindTJoinByStud("u33"));
            Assert.Same(frame.GetLeftEndFrameSegment(), frame.FindEndSegmentByStud("u36", out endIndex));
            // u36 is the first stud of the left end, so its index is 0.
            Assert.Equal(0, endIndex);
            Assert.Null(frame.FindTJoinByStud("u36"));

            // For this manually modified frame the rebuild returns false; the model changes it
            // makes are checked below.
            Assert.False(new FramingUpdater(wall.FrameHost, frame).UpdateFrame(frame, wasManuallyModified: true));

            // Stud 33 at x 5 and nogging 34 at height 1.5 both fall inside the window (4 to 6,
            // heights 1 to 2), so they are deleted. Nogging 35 ends at x 3 and stays.
            Assert.Null(_doc.GetElement(new ElementId(33)));
            Assert.Null(_doc.GetElement(new ElementId(34)));
            Assert.NotNull(_doc.GetElement(new ElementId(35)));
            // Stud 32 is cut to the plates' inner faces: the bottom plate's box tops out at 0.15
            // and the top plate's box starts at 2.85.
            Assert.Equal(new[] { 0.15, 2.85 }, Heights(32));
            // Member 32 is the one given a Mark parameter, and the rebuild writes "TJoinStud" into
            // it.
            Assert.Equal("TJoinStud", _doc.GetElement(new ElementId(32)).get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString());

            var stored = Wall().Frames[0];
            // The stored frame drops the deleted stud from its T join and the deleted members from
            // its ids, and keeps layer 2.
            Assert.Equal(new[] { "u32" }, stored.TJoinsManger.TJoins[0].StudUniqueIds);
            Assert.Equal(new[] { 30, 31, 32, 35, 36 }, stored.FrameBeamIds.Select(x => x.IntegerValue));
            Assert.Equal(2, stored.LayerInfo.MainLayer.Number);
        }

        [Fact]
        public void AFramesSettingsAreSavedAsAConfigurationNamedAfterItsHostAndLayer()
        {
            // Points the main tool's user folder at the test folder, so the repository saves and
            // reads there.
            ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsD25.MainTool.SpecialFolderForUserSpecificFiles", _folder);
            TotalWallFrameToDefaultFrameInfoUtils.SaveAsXml(new[] { Wall() }.ToList());

            var saved = WallPlusConfigRepository.GetConfigurationsRepository().Configurations.Single();
            // The name joins the frame's configuration name, the host id 20 and "Frame".
            Assert.Equal("Stud 400 20 Frame", saved.ConfigurationName);
            Assert.True(saved.CommonSettings.ToolsSettings.UseCopingOrCutting);
        }
    }
}
