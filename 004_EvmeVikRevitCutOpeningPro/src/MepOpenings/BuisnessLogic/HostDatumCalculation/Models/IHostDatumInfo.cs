/*
 * Host data for datum calculation. It holds document info, an Element E, a FaceInfo list, a
 * BoundingPlanes value Bp and a string-keyed map of extra data, and declares an IsValid check.
 */
using System.Collections.Generic;
using EvmeVik.ElementExtentions;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.GeometryAnalyzer.ValueObjects;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;

public interface IHostDatumInfo
{
    DocumentInfo DocInfo { get; set; }

    Element E { get; set; }

    List<FaceInfo> Faces { get; set; }

    Dictionary<string, object> AdditionalData { get; set; }

    BoundingPlanes Bp { get; set; }

    bool IsValid();
}
