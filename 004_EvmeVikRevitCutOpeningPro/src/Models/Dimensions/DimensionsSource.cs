/*
 * Seven dimension sources numbered 0 to 6; unlike CuttingElementType, 0 is MepCurve, not None.
 */
namespace EvmeVik.Revit.CutOpeningPro.Models.Dimensions;

public enum DimensionsSource
{
    MepCurve = 0,
    IfcMepCurve = 1,
    Fitting = 2,
    IfcFitting = 3,
    StructuralFraming = 4,
    IfcStructuralFraming = 5,
    CombinedFittingsWithMepCurves = 6,
}
