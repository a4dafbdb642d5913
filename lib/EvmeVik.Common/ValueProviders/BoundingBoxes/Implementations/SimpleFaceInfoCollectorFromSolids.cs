/*
 * Turns a list of solids into one flat list of FaceInfo, one per face.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.GeometryAnalyzer.Models;

namespace EvmeVik.Common.ValueProviders.BoundingBoxes.Implementations
{
    /// <summary>
    /// Every face of the solids, with its reference.
    /// </summary>
    public class SimpleFaceInfoCollectorFromSolids : IValueProvider<List<Solid>, List<FaceInfo>>
    {
        public List<FaceInfo> Provide(List<Solid> solids)
        {
            // Order follows the solids, then each solid's face array; no solids give an empty
            // list.
            return solids.SelectMany(s => s.Faces.Cast<Face>()).Select(f => new FaceInfo(f, f.Reference, null)).ToList();
        }
    }
}
