using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Intersect
{
    /// <summary>
    /// Where a member line running from a point in a direction enters and leaves a profile.
    /// </summary>
    public interface IProfileIntersectionProvider
    {
        void ProvideIntersection(Document doc, XYZ lineStartPoint, XYZ frameBottomToTopDirection, out XYZ startPoint, out XYZ endPoint);
    }
}
