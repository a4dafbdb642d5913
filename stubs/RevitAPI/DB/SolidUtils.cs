// Stand-in for the Revit API: solid helpers (a solid moved by a transform).
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static class SolidUtils
    {
        public static Solid CreateTransformed(Solid solid, Transform transform) =>
            new Solid(solid.Faces.Cast<PlanarFace>().Select(face => face.CreateTransformed(transform)));
    }
}
