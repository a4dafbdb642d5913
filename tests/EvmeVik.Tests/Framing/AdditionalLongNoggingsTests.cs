/*
 * Builds a horizontal additional element between two studs through FramingUpdater. It checks where
 * the block's members land, that a member crossing the window is left out, and that the frame
 * stored on the wall rebuilds at a changed distance while reusing its member. A second test checks
 * the offset recalculated from a picked line, measured from the members' foot or from their top.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement.Horizontal;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement.Horizontal.Service;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// A horizontal additional element between studs 32 (x 2) and 33 (x 6) of a wall 10 long and
    /// 3 high, built as a block of two members 0.05 deep, rebuilt with its frame; a window from
    /// x 3 to 4 starts at height 1.21.
    /// </summary>
    public class AdditionalLongNoggingsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;
        private readonly FramingHost _host;

        public AdditionalLongNoggingsTests()
        {
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            // The wall is 10 long and 3 high, and the window's box spans z 1.21 to 2 between x 3
            // and x 4. The studs run from z 0 to z 3 at x 2 and x 6, and the row names them by the
            // unique ids u32 and u33.
            File.WriteAllText(path, "<model title='Additional'>" +
                "<element class='FamilySymbol' id='1' uid='stud' name='Stud' category='OST_StructuralFraming' />" +
                "<element class='Wall' id='20' name='Wall' category='OST_Walls'><curve from='0 0 0' to='10 0 0' /><box min='0 -0.25 0' max='10 0.25 3' /></element>" +
                "<element class='FamilyInstance' id='50' name='Window' category='OST_Windows' owner='20'><box min='3 -0.5 1.21' max='4 0.5 2' /></element>" +
                "<element class='FamilyInstance' id='32' uid='u32' name='Stud' type='1' category='OST_StructuralFraming'><curve from='2 0 0' to='2 0 3' /></element>" +
                "<element class='FamilyInstance' id='33' uid='u33' name='Stud' type='1' category='OST_StructuralFraming'><curve from='6 0 0' to='6 0 3' /></element>" +
                "</model>");
            _doc = TestModels.Load(path);
            _host = new FramingHost(_doc.GetElement(new ElementId(20)));
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// The members' 0.05 width matches the 0.05 gap between the members' heights asserted
        /// below. TypeUID "stud" is the uid of symbol 1.
        /// </summary>
        private static CustomJoinItemWithType Member() =>
            new CustomJoinItemWithType { TypeDefinition = new SerializedType { TypeUID = "stud", Width = 0.05, Depth = 0.1 } };

        private XYZ[] Ends(string uniqueId)
        {
            var curve = ((LocationCurve)_doc.GetElement(uniqueId).Location).Curve;
            return new[] { curve.GetEndPoint(0), curve.GetEndPoint(1) };
        }

        [Fact]
        public void ARowRunsBetweenItsMembersAtItsDistanceAboveTheirFootLeavesTheOpeningAndFollowsAChangedDistance()
        {
            var element = new AdditionalElementCreateData
            {
                StartSegment = { SegmentBeamUID = "u32" },
                EndSegment = { SegmentBeamUID = "u33" },
                DistanceFromMeasureSegment = 1.2,
            };
            // Two members form the block, which is centred on the row's line at 1.2, so the
            // members sit at 1.2 ± 0.025.
            element.NoggingSettings.Block.Block.Definition.Items.AddRange(new[] { Member(), Member() });
            var frame = new TotalFrame { FrameBeamIds = { new ElementId(32), new ElementId(33) } };
            frame.AdditionalElements.Add(element);

            // The update creates the row's members and records their unique ids in CreatedSegment.
            new FramingUpdater(_host, frame).UpdateFrame(frame, wasManuallyModified: false);

            // The block is centred on the row's line at 1.2: its members at 1.175 and 1.225, the
            // upper one crossing the window and so not placed.
            var slots = element.CreatedSegment.ProfileCurve.BeamUniqueIds;
            // The member at 1.225 spans z 1.2 to 1.25, which crosses the window's 1.21, so its
            // slot stays empty. The member at 1.175 spans 1.15 to 1.2 and is placed.
            Assert.Equal("", slots[1]);
            var ends = Ends(slots[0]);
            // The placed member runs from stud 32 at x 2 to stud 33 at x 6, at the member's
            // height.
            Assert.True(ends[0].IsAlmostEqualTo(new XYZ(2, 0, 1.175)) && ends[1].IsAlmostEqualTo(new XYZ(6, 0, 1.175)), $"{ends[0]} {ends[1]}");
            var member = _doc.GetElement(slots[0]).Id;
            Assert.Same(element, AdditionalHorizontalElementModify.FindByMember(frame, member));
            // The new member joins the frame's members, and FindByMember maps it back to its row.
            Assert.Contains(member, frame.FrameBeamIds);

            // Stored with the frame and rebuilt lower: the same member moves, the other is added.
            var stored = TotalFrame.ReadFrom(_doc.GetElement(new ElementId(20))).Single();
            // Single requires exactly one frame stored on the wall. At a distance of 0.5 the
            // members sit at 0.475 and 0.525, both below the window.
            stored.AdditionalElements[0].DistanceFromMeasureSegment = 0.5;
            new FramingUpdater(_host, stored).UpdateFrame(stored, wasManuallyModified: false);

            var moved = stored.AdditionalElements[0].CreatedSegment.ProfileCurve.BeamUniqueIds;
            // The first slot keeps the same unique id, so that member is moved rather than
            // replaced.
            Assert.Equal(slots[0], moved[0]);
            Assert.Equal(0.475, Ends(moved[0])[0].Z, 9);
            Assert.Equal(0.525, Ends(moved[1])[0].Z, 9);
        }

        [Fact]
        public void APickedMemberSetsTheRowsOffsetFromTheFootOrFromTheTopOfItsMembers()
        {
            var element = new AdditionalElementCreateData
            {
                StartSegment = { SegmentBeamUID = "u32" },
                EndSegment = { SegmentBeamUID = "u33" },
                OffsetFromSelectedElement = 0.1,
            };
            // Array1 receives the offset that RecalculateOffset computes.
            var array = element.NoggingSettings.Settings.Array1;
            var picked = Line.CreateBound(new XYZ(0, 0, 0.9), new XYZ(10, 0, 0.9));
            var service = new AdditionalHorizontalPickElementRecalculateOffset(_host.Fv, element, new Autodesk.Revit.UI.UIDocument(_doc), new TotalFrame());

            // Measured from the foot, the picked line at 0.9 plus the 0.1 offset gives 1.0 above z
            // 0.
            service.RecalculateOffset(picked);
            Assert.Equal(1.0, array.Offset, 9);

            array.ArrayDirection = ArrayFromTopBottom.FromTop;
            // Measured from the top, the members end at 3, so 3 − 0.9 + 0.1 = 2.2.
            service.RecalculateOffset(picked);
            Assert.Equal(2.2, array.Offset, 9);
        }
    }
}
