using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Ac.ProgressBar;
using EvmeVik.Revit.FramingExtensions4D.Classes.Bounding;
using EvmeVik.Revit.Extentions.Calculate.Intersections;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement.Horizontal;
using EvmeVik.Revit.FramingExtensions4D.Classes.Features.ConnectStudToPlateSolidNotLocationLine;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.CustomJoins;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FrameEnds;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Nogging.Service;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update
{
    /// <summary>
    /// Rebuilds a frame on its host after its settings changed: whole (UpdateFrame) or, for an
    /// edited join, step by step (the joins, their marks, the noggings, the coping).
    /// </summary>
    public class FramingUpdater
    {
        public readonly TotalFrame _frame;

        public readonly WallFramingManager _frameManager;

        public FramingUpdater(FramingHost frameHost, TotalFrame frame)
        {
            _frame = frame;
            _frameManager = new WallFramingManager(frameHost, frame);
        }

        public static FramingUpdater GetUpdaterForFrame(FramingHost frameHost, TotalFrame frame)
        {
            return new FramingUpdater(frameHost, frame);
        }

        /// <summary>
        /// The host layer the frame is built on; the frame is stored with it.
        /// </summary>
        public HostObjectLayerInfo MainLayer => _frame.LayerInfo?.MainLayer;

        /// <summary>
        /// Shows the progress bar afresh (a cancel from an earlier run is forgotten).
        /// </summary>
        public static void StartProgress(bool showCancellationButton)
        {
            Progress.Show(FramingLocalizationUtils.GetString("captionFramingUpdate", "Updating frame"), true);
            if (showCancellationButton)
                Progress.ShowCancelButton();
        }

        /// <summary>
        /// Rebuilds the whole frame and stores it. True when the user stopped it from the progress
        /// bar. wasManuallyModified says the frame's settings were edited by hand.
        /// </summary>
        public bool UpdateFrame(TotalFrame frame, bool wasManuallyModified)
        {
            StartProgress(showCancellationButton: wasManuallyModified);
            PrepareSplitInfo();
            var realOpeningBoxes = FrameBoxes.GetRealOpeningBoxesAndSetProtectionBounds(_frameManager);
            UpdateSideSegments(frame, shortWallEndUpdate: false);
            UpdateT(FrameBoxes.GetOpeningBoxes(_frameManager, realOpeningBoxes));
            GetFrameMarker().SetTJoinsMarks(frame);
            GetFrameMarker().SetFrameSideSegmentsMarks(frame);

            bool isSolidUsed;
            new UpdateNoggingsProcessManager(this).UpdateHorizontalNoggings(realOpeningBoxes,
                FrameBoxes.GetOpeningBoxesRealHeight(_frameManager, out isSolidUsed), new List<OrientedBoundingBoxFromElements>(), x => true);
            UpdateAdditionalElements(realOpeningBoxes);
            new ReconnectStudToPlateSolidInSteeped(_frameManager).Reconnect();
            if (frame.CommonWallFrameInfo.ToolsSettings.UseCopingOrCutting)
                frame.CopeBeamsBetweenTopAndBottom(_frameManager.FrameHost.Document);
            PersistChanges();

            var stopped = Progress.WasTerminatedByUser;
            Progress.Hide(true);
            return stopped;
        }

        /// <summary>
        /// Brings the frame's record of its members up to date before it is rebuilt: members
        /// deleted in the model are dropped from the frame, its T joins and its ends.
        /// </summary>
        public void PrepareSplitInfo()
        {
            var doc = _frameManager.FrameHost.Document;
            _frame.FrameBeamIds.RemoveAll(x => doc.GetElement(x) == null);
            foreach (var studs in _frame.TJoinsManger.TJoins.Select(x => x.StudUniqueIds).Concat(_frame.EndSegments.Select(x => x.StudUniqueIds)))
                studs.RemoveAll(x => doc.GetElement(x) == null);
        }

        /// <summary>
        /// A T join gets no stud in an opening: T join studs standing in one of the boxes are
        /// removed. A join with a centre segment is framed by its custom join, in the layer's
        /// outline at the host's base; a cancel stops the joins left.
        /// </summary>
        public void UpdateT(List<BoundingBoxXYZ> openingBoxes)
        {
            var doc = _frameManager.FrameHost.Document;
            var profile = _frameManager.FrameHostProfile;
            var boxes = openingBoxes.Select(x => new OrientedXYZBox(Transform.Identity, x.Min, x.Max)).ToList();
            foreach (var tJoin in _frame.TJoinsManger.TJoins)
            {
                RemoveStudsIn(tJoin.StudUniqueIds, openingBoxes);
                if (tJoin.CenterSegment != null &&
                    new CustomTJoinFramer().CreateUpdate(_frameManager.FrameHost, doc, _frame, tJoin, GetHostLevel(), boxes, profile, null))
                    break;
            }
        }

        /// <summary>
        /// Builds the frame's additional elements again between their members, as they stand now.
        /// </summary>
        public void UpdateAdditionalElements(List<BoundingBoxXYZ> openingBoxes)
        {
            var doc = _frameManager.FrameHost.Document;
            var boxes = openingBoxes.Select(x => new OrientedXYZBox(Transform.Identity, x.Min, x.Max)).ToList();
            var creator = new AdditionalHorizontalLongNoggingsCreator(_frame, _frameManager.FrameHost, _frameManager, boxes);
            for (int i = 0; i < _frame.AdditionalElements.Count; i++)
            {
                var element = _frame.AdditionalElements[i];
                foreach (var segment in new[] { element.StartSegment, element.EndSegment, element.MeasureFromSegment })
                    segment?.GetSegmentBeamAndRefreshInfo(doc, _frame);
                creator.CreateUpdate(element, element, i);
            }
        }

        private Level GetHostLevel()
        {
            var host = _frameManager.FrameHost.GetParentHostOrMainElement();
            return host.Document.GetElement(host.LevelId) as Level;
        }

        /// <summary>
        /// The same for the frame's ends, against the protection bounds; an end with a custom
        /// join is framed by it, at the end of its host as it stands. A full update (shortWallEndUpdate false) reads the openings
        /// afresh first.
        /// </summary>
        public void UpdateSideSegments(TotalFrame frame, bool shortWallEndUpdate)
        {
            if (!shortWallEndUpdate)
                FrameBoxes.GetRealOpeningBoxesAndSetProtectionBounds(_frameManager);
            foreach (var end in frame.EndSegments)
            {
                if (FrameEndTypeUtils.IsCustomJoin(end.ConnectionConfig.ConnectionJoinType))
                {
                    end.ProfileCurve = new FrameEndsCalculator(_frameManager).GetSideProfileCurve(end.Side) ?? end.ProfileCurve;
                    new CustomJoinFramer(_frameManager).UpdateSideProfileBeams(_frameManager.FrameHost, _frameManager.FrameHost.Document, end, GetHostLevel(), frame);
                }
                else
                    RemoveStudsIn(end.StudUniqueIds, _frameManager.ProtectionBounds);
            }
        }

        public FrameMarker GetFrameMarker()
        {
            return new FrameMarker(_frameManager.FrameHost.Document);
        }

        /// <summary>
        /// Stores the frame on its host with its layer.
        /// </summary>
        public void PersistChanges()
        {
            _frame.PersistOn(_frameManager.FrameHost, MainLayer);
        }

        /// <summary>
        /// A stud stands in a box when the middle of its location line (or its location point)
        /// lies in the box.
        /// </summary>
        private void RemoveStudsIn(List<string> studUniqueIds, List<BoundingBoxXYZ> boxes)
        {
            var doc = _frameManager.FrameHost.Document;
            foreach (var uniqueId in studUniqueIds.ToList())
            {
                var stud = doc.GetElement(uniqueId);
                var point = stud?.Location is LocationCurve curve
                    ? (curve.Curve.GetEndPoint(0) + curve.Curve.GetEndPoint(1)) / 2
                    : (stud?.Location as LocationPoint)?.Point;
                if (point == null || !boxes.Any(x => FrameBoxes.Contains(x, point)))
                    continue;
                studUniqueIds.Remove(uniqueId);
                _frame.FrameBeamIds.Remove(stud.Id);
                doc.Delete(stud.Id);
            }
        }
    }
}
