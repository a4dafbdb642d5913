using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Profile;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FrameEnds.T;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Framing a wall's ends and T joins by custom joins, on a wall from (0,0) to (10,0), 3 high,
    /// layer 0.5 thick, facing +Y (so the frame runs left to right from x 10 to x 0), and a
    /// connector wall 0.2 thick meeting it at x 5 from the exterior.
    /// </summary>
    public class CustomJoinFramingTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;
        private readonly FramingHost _host;
        private readonly TotalFrame _frame = new TotalFrame { LayerInfo = { MainLayer = new HostObjectLayerInfo { Thickness = "0.5" } } };

        public CustomJoinFramingTests()
        {
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            File.WriteAllText(path, "<model title='Joins'>" +
                "<element class='FamilySymbol' id='1' uid='stud' name='Stud' category='OST_StructuralFraming'><param name='Link To Wall' storage='String' instance='true'></param></element>" +
                "<element class='Wall' id='20' name='Wall' category='OST_Walls'><curve from='0 0 0' to='10 0 0' /><box min='0 -0.25 0' max='10 0.25 3' /></element>" +
                "<element class='Wall' id='21' uid='connector' name='Wall' category='OST_Walls'><curve from='5 0.25 0' to='5 4 0' /><box min='4.9 0.25 0' max='5.1 4 3' /></element>" +
                "</model>");
            _doc = TestModels.Load(path);
            _host = new FramingHost(_doc.GetElement(new ElementId(20)));
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private static CustomJoinItemWithType Item(double width, double depth, JoinItemPossition position = JoinItemPossition.Standart, bool rotate90 = false) =>
            new CustomJoinItemWithType
            {
                JoinItemDefinition = new CustomJoinItem { Possition = position, Rotate90 = rotate90 },
                TypeDefinition = new SerializedType { TypeUID = "stud", Width = width, Depth = depth },
            };

        private XYZ[] Ends(string uniqueId)
        {
            var curve = ((LocationCurve)_doc.GetElement(uniqueId).Location).Curve;
            return new[] { curve.GetEndPoint(0), curve.GetEndPoint(1) };
        }

        private static void AssertAt(XYZ expected, XYZ actual) => Assert.True(expected.IsAlmostEqualTo(actual, 1e-9), $"{actual} is not {expected}");

        [Fact]
        public void AFrameEndsMembersAreLaidInwardsFromTheEndAcrossTheLayerByTheirPlacesAndReusedOnTheNextRun()
        {
            var end = _frame.GetLeftEndFrameSegment();
            end.ConnectionConfig.ConnectionJoinType = FrameEndType._CustomJoin;
            end.ConnectionConfig.CustomConnection = new CustomConnectionBase();
            end.ConnectionConfig.CustomConnection.Definition.Items.AddRange(new[]
            {
                Item(0.15, 0.5), Item(0.15, 0.2, JoinItemPossition.ExternalSide1), Item(0.15, 0.2, JoinItemPossition.InternalSide2),
                Item(0.1, 0.3, rotate90: true),
            });
            var updater = new FramingUpdater(_host, _frame);

            updater.UpdateSideSegments(_frame, shortWallEndUpdate: false);

            // The first member stands flush with the wall's end; the pair shares the next place,
            // flush with the external and the internal face; the turned member takes its depth
            // along the wall and sits on the internal face. Members run top to bottom.
            Assert.Equal(4, end.StudUniqueIds.Count);
            AssertAt(new XYZ(9.925, 0, 3), Ends(end.StudUniqueIds[0])[0]);
            AssertAt(new XYZ(9.775, 0.15, 0), Ends(end.StudUniqueIds[1])[1]);
            AssertAt(new XYZ(9.775, -0.15, 0), Ends(end.StudUniqueIds[2])[1]);
            AssertAt(new XYZ(9.55, -0.2, 0), Ends(end.StudUniqueIds[3])[1]);
            Assert.Equal("Yes", _doc.GetElement(end.StudUniqueIds[0]).LookupParameter("Link To Wall").AsString());
            Assert.Equal(4, _frame.FrameBeamIds.Count);

            // A longer end, one member fewer and the place of the second pair in an opening: the
            // members kept are moved, the dropped one and the one in the opening are deleted.
            var kept = end.StudUniqueIds.ToList();
            end.ConnectionConfig.FrameEndOffset = 0.5;
            end.ConnectionConfig.CustomConnection.Definition.Items.RemoveAt(3);
            updater._frameManager.ProtectionBounds.Add(new BoundingBoxXYZ { Min = new XYZ(10.2, -1, 1), Max = new XYZ(10.3, -0.05, 2) });
            updater.UpdateSideSegments(_frame, shortWallEndUpdate: true);

            Assert.Equal(new[] { kept[0], kept[1], "" }, end.StudUniqueIds);
            AssertAt(new XYZ(10.425, 0, 3), Ends(kept[0])[0]);
            AssertAt(new XYZ(10.275, 0.15, 3), Ends(kept[1])[0]);
            Assert.Null(_doc.GetElement(kept[2]));
            Assert.Null(_doc.GetElement(kept[3]));
        }

        [Fact]
        public void ATJoinsMembersAreCentredOnTheConnectorWallsCoreAndNoneIsPlacedInAnOpening()
        {
            var tJoin = new TJoinInfo
            {
                ConnectorWallUniqueId = "connector",
                CenterSegment = new VerticalFrameSegment { ProfileCurve = new ProfileCurve(Line.CreateBound(new XYZ(5, 0, 0), new XYZ(5, 0, 3))) },
                ConnectionConfig = { CustomConnection = new CustomConnectionBase() },
            };
            tJoin.ConnectionConfig.CustomConnection.Definition.Items.AddRange(new[] { Item(0.05, 0.5), Item(0.05, 0.5) });
            _frame.TJoinsManger.TJoins.Add(tJoin);
            var updater = new FramingUpdater(_host, _frame);

            updater.UpdateT(new List<BoundingBoxXYZ> { new BoundingBoxXYZ { Min = new XYZ(5.02, -1, 1), Max = new XYZ(5.5, 1, 2) } });

            // Two members 0.05 wide over a core 0.2 thick: 0.05 in from each face of it.
            var slots = tJoin.CenterSegment.ProfileCurve.BeamUniqueIds;
            Assert.Equal("", slots[1]);
            AssertAt(new XYZ(4.975, 0, 0), Ends(slots[0])[0]);
            AssertAt(new XYZ(4.975, 0, 3), Ends(slots[0])[1]);
            Assert.Equal(new[] { slots[0] }, tJoin.StudUniqueIds);

            // An opening over the join's centre line: the join is left unframed.
            var placed = slots[0];
            updater.UpdateT(new List<BoundingBoxXYZ> { new BoundingBoxXYZ { Min = new XYZ(4.9, -1, 1), Max = new XYZ(5.1, 1, 2) } });
            Assert.Null(_doc.GetElement(placed));
            Assert.Empty(tJoin.CenterSegment.ProfileCurve.BeamUniqueIds);
        }
    }
}
