/*
 * Holds one most-top beam and the list of most-bottom beams under it, as filled by
 * BottomSegmentMostTopAndMostBottom.
 */
using Autodesk.Revit.DB;

using System.Collections.Generic;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.Details
{
  public class MostTopBeamAnndMostBottomUnderIt
  {
    public FamilyInstance MostTopBeam;

    public List<FamilyInstance> MostBottomBeamsUnder;
  }
}
