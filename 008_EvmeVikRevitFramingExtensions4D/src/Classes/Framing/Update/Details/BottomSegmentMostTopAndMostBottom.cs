/*
 * Bundles a list of bottom segments with their vertical intersection points and pairs each
 * most-top beam with the most-bottom beams under it. The segment list is stored as given. Beams
 * are paired by index: top beam i gets bottom beam i when one exists, and otherwise an empty list.
 */
using Autodesk.Revit.DB;

using System;
using System.Collections.Generic;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.Details
{
  public class BottomSegmentMostTopAndMostBottom
  {
    public List<Tuple<XYZ, DataClasses.CurveAndVerticalSegment>> BottomSegmentsAndVerticalIntersections;

    public List<MostTopBeamAnndMostBottomUnderIt> MostTopBeamsWithMostBottomUnder;

    public BottomSegmentMostTopAndMostBottom(
      List<FamilyInstance> mostTopBeams,
      List<FamilyInstance> mostBottomBeams,
      List<Tuple<XYZ, DataClasses.CurveAndVerticalSegment>> segmentsAndVerticalIntersections
    )
    {
      BottomSegmentsAndVerticalIntersections = segmentsAndVerticalIntersections;

      MostTopBeamsWithMostBottomUnder = new List<MostTopBeamAnndMostBottomUnderIt>();

      for (var i = 0; i < mostTopBeams.Count; i++)
      {
        MostTopBeamAnndMostBottomUnderIt currentPair = new MostTopBeamAnndMostBottomUnderIt();

        currentPair.MostTopBeam = mostTopBeams[i];

        currentPair.MostBottomBeamsUnder = new List<FamilyInstance>();

        // Pairing is by position. With 3 top beams and 2 bottom beams, the third pair's list stays
        // empty, and bottom beams beyond the top count are never added.
        if (i < mostBottomBeams.Count)
        {
          currentPair.MostBottomBeamsUnder.Add(mostBottomBeams[i]);
        }

        MostTopBeamsWithMostBottomUnder.Add(currentPair);
      }
    }
  }
}
