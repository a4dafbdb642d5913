using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.GeometryAnalyzer.ValueObjects
{
    /// <summary>
    /// An outline (closed curves) together with the frame vectors it is read in.
    /// </summary>
    public class ProfileByVectors
    {
        public List<Curve> Curves { get; set; } = new List<Curve>();
        public FrameVectorBase Vectors { get; set; }
    }
}
