#region Namespaces
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;

using EvmeVik.ElementExtentions;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.GeometryAnalyzer.ValueObjects;
using EvmeVik.Geometry;
#endregion
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models
{
  /// <summary>
  /// Datum info for structural columns; Faces is filled by its producer instead of being split into
  /// interior and exterior lists.
  /// </summary>
  public class StructuralColumnDatumInfo : IHostDatumInfo
  {
    public DocumentInfo DocInfo { get; set; }
    public Element E { get; set; }
    /// <summary>
    /// normal, direction and widthwise vectors
    /// </summary>
    public FrameVectorBase Vectors { get; set; }
    /// <summary>
    /// Location curve is located in the middleplane
    /// </summary>
    public Curve LC { get; set; }
    /// <summary>
    /// Bounding planes is outermost planes of the object, which is not
    /// parallel with the LC of beam.
    /// East, west, south, north and bottom.
    /// </summary>
    public BoundingPlanes Bp { get; set; }
    /// <summary>
    /// Valid only while every face still yields a normal; an exception also counts as invalid. An
    /// empty Faces list is valid.
    /// </summary>
    public bool IsValid()
    {
      bool valid = true;
      try
      {
        foreach (var item in Faces)
        {
          if (FaceUtils.GetNormal(item.F) == null)
          {
            valid = false;
            break;
          }
        }
      }
      catch (Exception)
      {
        valid = false;
      }
      return valid;
    }

    public List<FaceInfo> Faces { get; set; } =
      new List<FaceInfo>();

    public Dictionary<string, object> AdditionalData { get; set; } =
      new Dictionary<string, object>();
    public Transform SymbolGeometryTransform { get; set; } =
      Transform.Identity;
  }
}
