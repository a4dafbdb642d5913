/*
 * Holds a host element's faces, frame vectors and location curve, and derives bounding planes from
 * them on demand. Providers fill ExteriorFaces, InteriorFaces and Vectors. Faces joins the two
 * face lists into one shared list, Bp passes that list with the normal vector to the
 * bounding-plane parser on first read, and IsValid then checks it.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using EvmeVik.ElementExtentions;
using EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.GeometryAnalyzer.ValueObjects;
using EvmeVik.Geometry;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
#endregion
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models
{
  public class HostObjectDatumInfo : IHostDatumInfo
  {
    public DocumentInfo DocInfo { get; set; }
    public Element E { get; set; }

    private BoundingPlanes _bp { get; set; }

    public BoundingPlanes Bp
    {
      get
      {
        // A null result is not kept as a cached value, so each read tries again until faces and
        // vectors are present.
        if (_bp == null)
        {
          _bp = GetBoundingPlanes();
        }
        return _bp;
      }
      set
      {
        _bp = value;
      }
    }

    public List<FaceInfo> Faces
    {
      get
      {
        // Rebuilt on every read, exterior faces first and then interior, so a list assigned
        // through the setter is cleared here.
        _faces.Clear();
        _faces.AddRange(ExteriorFaces);
        _faces.AddRange(InteriorFaces);
        return _faces;
      }
      set
      {
        _faces = value;
      }
    }

    public List<FaceInfo> ExteriorFaces { get; set; } =
      new List<FaceInfo>();
    public List<FaceInfo> InteriorFaces { get; set; } =
      new List<FaceInfo>();
    public List<FaceInfo> _faces = new List<FaceInfo>();
    public FrameVectorBase Vectors { get; set; }
    public Curve LC { get; set; }

    public BoundingPlanes GetBoundingPlanes()
    {
      BoundingPlanes bp = null;
      try
      {
        if (_bp != null)
        {
          bp = _bp;
        }
        else
        {
          if (!CollectionUtils.IsNullOrEmptyIList(Faces) && Vectors != null)
          {
            bp = new BoundingPlanesParser()
              .Parse(Vectors.GetPV(Vectors.Normal), Faces, Transform.Identity);
          }
        }
      }
      catch
      {
      }
      // Null when faces are empty, Vectors is null, or parsing throws.
      return bp;
    }

    public bool IsValid()
    {
      bool valid = true;
      try
      {
        // Checks the list last filled by the Faces getter, so it stays empty and the result is
        // true until Faces is read.
        foreach (var item in _faces)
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

    public Dictionary<string, object> AdditionalData { get; set; } =
      new Dictionary<string, object>();
  }
}
