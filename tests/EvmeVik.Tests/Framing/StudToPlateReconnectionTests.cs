/*
 * Writes a stepped-wall model of framing members into a temporary folder and loads it. It builds a
 * TotalFrame by hand: plate segments point at members by their uid, and studs name their bottom
 * and top plates by segment UID. Reconnect sets the reintersection setting on that frame and runs
 * ReconnectStudToPlateSolidInSteeped through a WallFramingManager over wall 20. The tests then
 * read the studs' end points from the document. Any segment a test adds, such as plate U, has to
 * be added before Reconnect.
 */
using System;
using System.IO;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Profile;
using EvmeVik.Revit.FramingExtensions4D.Classes.Features.ConnectStudToPlateSolidNotLocationLine;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// A stepped wall (0 to 10 along X, 3 high): bottom plate A on the floor from x 0 to 5,
    /// bottom plate B on the step (its line at 1.075) from x 5 to 10, top plate T, and member 33
    /// (its line at 2, from x 5 to 10) for a lower top plate U; stud 40 at x 7 stands on A
    /// (reaching the floor), stud 41 at x 8 names B as its bottom plate.
    /// </summary>
    public class StudToPlateReconnectionTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;
        /// <summary>
        /// Shared by the constructor, the tests and Reconnect; tests change it before reconnecting.
        /// </summary>
        private readonly TotalFrame _frame = new TotalFrame();

        public StudToPlateReconnectionTests()
        {
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            // Plate lines sit in the middle of 0.15-high boxes: A at 0.075 (box 0 to 0.15), B at
            // 1.075 (1 to 1.15), T at 2.925 (2.85 to 3) and member 33 at 2 (1.925 to 2.075). Studs
            // 40 and 41 run from z 0 to 2.85 and have no box.
            File.WriteAllText(path, "<model title='Steps'>" +
                "<element class='FamilySymbol' id='1' name='Stud' category='OST_StructuralFraming' />" +
                "<element class='Wall' id='20' name='Wall' category='OST_Walls'><curve from='0 0 0' to='10 0 0' /><box min='0 -0.25 0' max='10 0.25 3' /></element>" +
                Member(30, "0 0 0.075", "5 0 0.075", "<box min='0 -0.1 0' max='5 0.1 0.15' />") +
                Member(31, "5 0 1.075", "10 0 1.075", "<box min='5 -0.1 1' max='10 0.1 1.15' />") +
                Member(32, "0 0 2.925", "10 0 2.925", "<box min='0 -0.1 2.85' max='10 0.1 3' />") +
                Member(33, "5 0 2", "10 0 2", "<box min='5 -0.1 1.925' max='10 0.1 2.075' />") +
                Member(40, "7 0 0", "7 0 2.85", "") + Member(41, "8 0 0", "8 0 2.85", "") + "</model>");
            _doc = TestModels.Load(path);

            _frame.BottomPlateSegments.Add(Plate("A", 30));
            _frame.BottomPlateSegments.Add(Plate("B", 31));
            _frame.TopPlateSegments.Add(Plate("T", 32));
            _frame.StudSegments.Add(Stud(40, "A"));
            _frame.StudSegments.Add(Stud(41, "B"));
        }

        /// <summary>
        /// Every member gets the uid "u" followed by its id, which is how Plate and Stud link
        /// segments to document elements.
        /// </summary>
        private static string Member(int id, string from, string to, string inner) =>
            $"<element class='FamilyInstance' id='{id}' uid='u{id}' name='Member' type='1' category='OST_StructuralFraming'><curve from='{from}' to='{to}' />{inner}</element>";

        /// <summary>
        /// Reads the member's location curve from the loaded document, so it can only run after
        /// TestModels.Load.
        /// </summary>
        private ProfileSegment Plate(string uid, int member)
        {
            var curve = ((LocationCurve)_doc.GetElement(new ElementId(member)).Location).Curve;
            return new ProfileSegment { UID = uid, ProfileCurve = new ProfileCurve(curve) { BeamUniqueIds = { "u" + member } } };
        }

        /// <summary>
        /// Stud segments carry only the member uid and no curve of their own; every stud's top
        /// plate is T.
        /// </summary>
        private VerticalFrameSegment Stud(int member, string bottom) =>
            new VerticalFrameSegment { BottomUID = bottom, TopUID = "T", ProfileCurve = new ProfileCurve { BeamUniqueIds = { "u" + member } } };

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// The Z of the curve's first end point, which for these studs drawn upward from 0 is the
        /// bottom.
        /// </summary>
        private double Bottom(int id) => ((LocationCurve)_doc.GetElement(new ElementId(id)).Location).Curve.GetEndPoint(0).Z;

        private void Reconnect(bool reintersect)
        {
            _frame.CommonWallFrameInfo.ToolsSettings.ReintersectStudsWithPlatesSolids = reintersect;
            new ReconnectStudToPlateSolidInSteeped(new WallFramingManager(new FramingHost(_doc.GetElement(new ElementId(20))), _frame)).Reconnect();
        }

        [Fact]
        public void AStudCrossingAStepsPlateEndsOnItUnlessItIsItsOwnBottomPlateOrTheSettingIsOff()
        {
            Reconnect(false);
            // With the setting off, stud 40 keeps its bottom on the floor.
            Assert.Equal(0, Bottom(40));

            Reconnect(true);
            // Stud 40 at x 7 lies within B's span of 5 to 10, and its own bottom plate is A, so
            // its bottom rises to B's line at 1.075 while its top stays at 2.85.
            Assert.Equal(1.075, Bottom(40), 9);
            Assert.Equal(2.85, ((LocationCurve)_doc.GetElement(new ElementId(40)).Location).Curve.GetEndPoint(1).Z, 9);
            // Stud 41 names B as its bottom plate, so B does not trim it and it stays at 0.
            Assert.Equal(0, Bottom(41));
        }

        [Fact]
        public void AStudCrossingAStepsBottomAndTopPlateKeepsBothTrims()
        {
            // U covers x 5 to 10 at height 2, so stud 40 at x 7 crosses it below T.
            _frame.TopPlateSegments.Add(Plate("U", 33));

            Reconnect(true);

            Assert.Equal(1.075, Bottom(40), 9);
            // The top drops from 2.85 to U's line at 2, and the bottom from the same run stays at
            // 1.075.
            Assert.Equal(2, ((LocationCurve)_doc.GetElement(new ElementId(40)).Location).Curve.GetEndPoint(1).Z, 9);
        }
    }
}
