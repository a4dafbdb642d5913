/*
 * Opening-curve validator that returns true for every curve, so nothing is filtered out.
 */
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update
{
  public class EmptyValidator : IOpeningCurveValidator
  {
    public bool IsCurveValidForFrame(Curve c)
    {
      return true;
    }
  }
}
