using System;
using System.Collections.Generic;
using EvmeVik.Revit.Extentions.Calculate.Intersections;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Profile;
using EvmeVik.Revit.FramingExtensions4D.Classes.Split;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.CreateUpdate
{
    /// <summary>
    /// Updates the top plates (or top covers, isTopCover) of a frame along its profile, around the opening boxes, split at the
    /// T joins and plate splits given; the callback sets the flanges of the outermost segments.
    /// </summary>
    public class TopProfileUpdater
    {
        private readonly TotalFrame _frame;
        private readonly WallFramingManager _frameManager;
        private readonly List<OrientedXYZBox> _openingBoxes;
        private readonly List<SegmentSplitInfo> _neededTJoinSplits;
        private readonly List<SegmentSplitInfo> _neededTopBottomPlateSplits;
        private readonly Func<bool, ProfileSegment, double> _setMostLeftAndRightFlangeCallback;
        private readonly bool _isTopCover;

        public TopProfileUpdater(TotalFrame frame, WallFramingManager frameManager, List<OrientedXYZBox> openingBoxes, List<SegmentSplitInfo> neededTJoinSplits, List<SegmentSplitInfo> neededTopBottomPlateSplits, Func<bool, ProfileSegment, double> setMostLeftAndRightFlangeCallback, bool isTopCover)
        {
            _frame = frame;
            _frameManager = frameManager;
            _openingBoxes = openingBoxes;
            _neededTJoinSplits = neededTJoinSplits;
            _neededTopBottomPlateSplits = neededTopBottomPlateSplits;
            _setMostLeftAndRightFlangeCallback = setMostLeftAndRightFlangeCallback;
            _isTopCover = isTopCover;
        }
    }
}
