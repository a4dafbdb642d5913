/*
 * Classifies a cutting element as a native, IFC or combined curve-and-fitting kind, each with a
 * caption. None is 0, so an unset value reads as None, and the other members count up from 1 in
 * declaration order.
 */
using EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm;

namespace EvmeVik.Revit.CutOpeningPro.Enums;

public enum CuttingElementType
{
    [LocalizedAttribute("globalCaptionNone", "None")]
    None = 0,

    [LocalizedAttribute("globalCaptionMepCurve", "Mep Curve")]
    MepCurve,

    [LocalizedAttribute("globalCaptionFitting", "Fitting")]
    Fitting,

    /// <summary>
    /// StructuralFraming is 3 here but 4 in DimensionsSource. Casting the integer from one enum to
    /// the other would turn it into IfcFitting.
    /// </summary>
    [LocalizedAttribute("globalCaptionStructuralFraming", "Structural Framing")]
    StructuralFraming,

    [LocalizedAttribute("globalCaptionIfcMepCurve", "IFC Mep Curve")]
    IfcMepCurve,

    [LocalizedAttribute("globalCaptionIfcFitting", "IFC Fitting")]
    IfcFitting,

    [LocalizedAttribute("globalCaptionIfcStructuralFraming", "IFC Structural Framing")]
    IfcStructuralFraming,

    [LocalizedAttribute("globalCaptionCombinedMepCurveAndFitting", "Combined Mep Curves and Fittings")]
    CombinedMepCurveAndFitting,

}
