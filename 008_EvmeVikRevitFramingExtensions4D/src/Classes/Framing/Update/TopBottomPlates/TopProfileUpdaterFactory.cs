/*
 * Builds a TopProfileUpdater whose frame is taken from frameManager.Frame. The opening boxes, the
 * T-join and plate split lists and the flange callback are forwarded unchanged. Because isTopCover
 * defaults to false, callers that omit it pass false to the updater.
 */
using System.Collections.Generic;

using EvmeVik.Revit.Extentions.Calculate.Intersections;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Profile;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.CreateUpdate;
using EvmeVik.Revit.FramingExtensions4D.Classes.Split;

using Autodesk.Revit.DB;

using System;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates
{
  public static class TopProfileUpdaterFactory
  {
    public static TopProfileUpdater Create(
      WallFramingManager frameManager,
      List<OrientedXYZBox> openingBoxes,
      List<SegmentSplitInfo> neededTJoinSplits,
      List<SegmentSplitInfo> neededTopBottomPlateSplits,
      Func<bool, ProfileSegment, double> setMostLeftAndRightFlangeCallback,
      bool isTopCover = false
    )
    {
      return new TopProfileUpdater(frameManager.Frame, frameManager, openingBoxes, neededTJoinSplits, neededTopBottomPlateSplits, setMostLeftAndRightFlangeCallback, isTopCover);
    }
  }
}
