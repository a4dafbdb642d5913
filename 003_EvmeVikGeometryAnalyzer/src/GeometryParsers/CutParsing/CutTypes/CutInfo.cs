using System.Collections.Generic;
using EvmeVik.GeometryAnalyzer.Models;

namespace EvmeVik.GeometryAnalyzer.GeometryParsers.CutParsing.CutTypes
{
    /// <summary>
    /// What a cut parser reads from: the faces of the element that do not lie on its bounding
    /// planes.
    /// </summary>
    public class CutInfo
    {
        public List<FaceInfo> CutFaces { get; set; } = new List<FaceInfo>();
    }
}
