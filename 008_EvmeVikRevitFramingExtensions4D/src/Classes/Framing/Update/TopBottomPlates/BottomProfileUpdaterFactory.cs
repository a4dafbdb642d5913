/*
 * Builds a BottomProfileUpdater by passing every argument unchanged to its constructor. Unlike the
 * top factory, the frame is taken as a separate argument rather than read from the manager. The
 * flange callback, which takes a bool and a profile segment and returns a double, and the
 * isBottomPad flag reach the updater as given.
 */
using EvmeVik.Revit.Extentions.Calculate.Intersections;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Profile;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.CreateUpdate;
using EvmeVik.Revit.FramingExtensions4D.Classes.Split;

using System;
using System.Collections.Generic;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates
{
  public static class BottomProfileUpdaterFactory
  {
    public static BottomProfileUpdater Create(
      TotalFrame frame,
      WallFramingManager frameManager,
      List<OrientedXYZBox> openingBoxes,
      List<SegmentSplitInfo> neededTJoinSplits,
      List<SegmentSplitInfo> neededTopBottomPlateSplits,
      Func<bool, ProfileSegment, double> setMostLeftAndRightFlangeCallback,
      bool isBottomPad
    )
    {
      return new BottomProfileUpdater(frame, frameManager,  openingBoxes, neededTJoinSplits, neededTopBottomPlateSplits, setMostLeftAndRightFlangeCallback, isBottomPad);
    }
  }
}
