using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;
using EvmeVik.GeometryAnalyzer.ValueObjects;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts
{
    /// <summary>
    /// The outline of a part seen from its frame's front.
    /// </summary>
    public static class PartAnalyzer
    {
        /// <summary>
        /// The outer loop of the part's face turned most towards the frame's normal, and its inner
        /// loops (openings); empty when the part has no such face.
        /// </summary>
        public static List<Curve> GetPartProfile(Part part, FrameVectorBase fv, out List<List<Curve>> innerLoops)
        {
            innerLoops = new List<List<Curve>>();
            var face = part.GetBiggestFaceByDirection(fv.Normal, false);
            if (face == null)
                return new List<Curve>();

            var loops = face.EdgeLoops.Cast<EdgeArray>()
                .Select(x => x.Cast<Edge>().Select(e => e.AsCurve()).ToList())
                .OrderByDescending(x => x.Sum(c => c.Length))
                .ToList();
            innerLoops = loops.Skip(1).ToList();
            return loops.First();
        }
    }
}
