/*
 * Wraps a framing family instance together with the curve from GetLocationCurveCurveAsCopy. Start
 * point and direction are computed from that stored curve, while B, H and facing orientation are
 * read from the beam itself.
 */
using EvmeVik.Geometry;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.Details
{
  public class VirtualBeam
  {
    public VirtualBeam(FamilyInstance beam)
    {
      Beam = beam;
      LocationCurve = beam.GetLocationCurveCurveAsCopy();
    }

    public FamilyInstance Beam { get; set; }

    /// <summary>
    /// Settable independently of Beam, so after a replacement GetStartPoint and
    /// GetVectorOfLocationCurve follow the new curve.
    /// </summary>
    public Curve LocationCurve { get; set; }

    public XYZ GetStartPoint()
    {
      return CurveUtils.GetEndPoint(LocationCurve, 0);
    }

    public XYZ GetVectorOfLocationCurve()
    {
      return LocationCurve.GetVectorOfCurve();
    }

    public double GetB()
    {
      return Beam.GetB();
    }

    public double GetH()
    {
      return Beam.GetH();
    }

    public XYZ GetFacingOrientation()
    {
      return Beam.GetFacingOrientation();
    }
  }
}
