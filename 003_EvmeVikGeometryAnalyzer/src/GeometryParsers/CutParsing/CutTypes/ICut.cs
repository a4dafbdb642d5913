using Autodesk.Revit.DB;

namespace EvmeVik.GeometryAnalyzer.GeometryParsers.CutParsing.CutTypes
{
    /// <summary>
    /// A cut found on an element: the plane of the cut face.
    /// </summary>
    public interface ICut
    {
        Plane CutPlane { get; }
    }
}
