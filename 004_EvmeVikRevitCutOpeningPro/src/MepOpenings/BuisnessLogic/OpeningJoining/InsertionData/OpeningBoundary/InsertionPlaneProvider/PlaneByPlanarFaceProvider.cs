/*
 * Builds the insertion plane from a planar host face, using the face normal and its untransformed
 * origin. Any other face type, or an exception, gives null.
 */
using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Geometry;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.InsertionPlaneProvider;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.OpeningBoundary.InsertionPlaneProvider
{
    public class PlaneByPlanarFaceProvider : IInsertionPlaneProvider
    {
        private CoBimCoreManager _docH;

        public PlaneByPlanarFaceProvider(CoBimCoreManager docH)
        {
            _docH = docH;
        }

        public Plane Provide(JoinOpeningInsertionData item)
        {
            Plane plane = null;
            try
            {
                if (item.F is PlanarFace)
                {
                    // This line is reached only when F is a PlanarFace, so item is not null here.
                    plane = PlaneUtils.NewPlane(FaceUtils.GetNormal(item?.F),
                        FaceUtils.GetNotTransformedOrigin(item?.F));
                }
            }
            catch { }
            return plane;
        }
    }
}
