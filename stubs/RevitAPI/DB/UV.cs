// Stand-in for the Revit API: a 2D point on a face or a plane.
namespace Autodesk.Revit.DB
{
    public class UV
    {
        public UV() { }

        internal UV(double u, double v)
        {
            U = u;
            V = v;
        }

        public double U { get; }
        public double V { get; }

        public static UV Zero => new UV(0, 0);
    }
}
