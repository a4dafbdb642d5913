// Stand-in for the Revit API: a face of a solid (only planar rectangular faces are built here).
namespace Autodesk.Revit.DB
{
    public abstract class Face : GeometryObject
    {
        public Reference Reference { get; internal set; }

        public abstract double Area { get; }

        public abstract EdgeArrayArray EdgeLoops { get; }

        public abstract XYZ ComputeNormal(UV point);

        public abstract XYZ Evaluate(UV parameters);
    }
}
