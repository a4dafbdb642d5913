// Stand-in for the Revit API: the project's place in shared coordinates, held as a transform
// from project to shared coordinates (identity unless a model sets it).
namespace Autodesk.Revit.DB
{
    public class ProjectLocation : Element
    {
        internal Transform TotalTransform { get; set; } = Transform.Identity;

        public Transform GetTotalTransform() => TotalTransform;

        public ProjectPosition GetProjectPosition(XYZ point)
        {
            XYZ shared = TotalTransform.OfPoint(point);
            double angle = System.Math.Atan2(TotalTransform.BasisX.Y, TotalTransform.BasisX.X);
            return new ProjectPosition(shared.X, shared.Y, shared.Z, angle);
        }
    }
}
