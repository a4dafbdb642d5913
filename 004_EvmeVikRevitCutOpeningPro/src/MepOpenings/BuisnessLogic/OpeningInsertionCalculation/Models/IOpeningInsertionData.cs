using System.Collections.Generic;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Models;

/// <summary>
/// Result of computing where an opening goes on its host, along with the status used when the pair
/// is excluded.
/// </summary>
public interface IOpeningInsertionData
{
    IHostDatumInfo HostDatum { get; set; }

    /// <summary>
    /// InsertionStatusCategory and InsertionStatus should be kept consistent when a pair is
    /// rejected.
    /// </summary>
    ExcludeCategory InsertionStatusCategory { get; set; }

    ExcludeReason InsertionStatus { get; set; }

    bool FullIntersection { get; set; }

    Face InsertionFace { get; set; }

    Face InsertionOppositeFace { get; set; }

    Reference InsertionReference { get; set; }

    /// <summary>
    /// The opposite face and point describe the far side of the host that the cutting element
    /// passes through.
    /// </summary>
    XYZ InsertionPoint { get; set; }

    //Intersection point on the border of the cutting element and host element.
    XYZ IntersectionPoint { get; set; }

    XYZ IntersectionOppositePoint { get; set; }

    //Width vector on the host
    XYZ WVonHost { get; set; }

    //Height vector on the host
    XYZ HVonHost { get; set; }

    XYZ InsertionPointNormal { get; set; }

    Dictionary<string, object> AdditionalData { get; set; }

    /// <summary>
    /// Insertion point together with its nearest point; check IsValid before using the geometry.
    /// </summary>
    XYZ InsertionPointNearest { get; set; }

    bool IsValid();
}
