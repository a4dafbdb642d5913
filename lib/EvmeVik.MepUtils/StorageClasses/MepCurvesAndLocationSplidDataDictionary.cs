using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;

namespace EvmeVik.MepUtils.StorageClasses
{
    /// <summary>
    /// The pieces MEP curves are split into while accessories are placed on them, kept by the
    /// unique id of the curve as it was before any split.
    /// </summary>
    public class MepCurvesAndLocationSplidDataDictionary
    {
        public MepCurvesAndLocationSplidDataDictionary(List<MepCurveAndLocation> originalMepCurves)
        {
            SplitedMepCurvesInfo = new Dictionary<string, List<MepCurveAndLocation>>();
            foreach (MepCurveAndLocation item in originalMepCurves.Where(x => x?.MepCurve != null))
            {
                if (!SplitedMepCurvesInfo.ContainsKey(item.MepCurve.UniqueId))
                    SplitedMepCurvesInfo[item.MepCurve.UniqueId] = new List<MepCurveAndLocation> { item };
            }
        }

        public Dictionary<string, List<MepCurveAndLocation>> SplitedMepCurvesInfo { get; }

        /// <summary>
        /// Records a new piece cut from the original curve, with its current location line.
        /// </summary>
        public void AddNewSplitPartByOriginalGuid(string originalGuid, MEPCurve part)
        {
            if (originalGuid == null || part == null)
                return;
            if (!SplitedMepCurvesInfo.TryGetValue(originalGuid, out var parts))
                SplitedMepCurvesInfo[originalGuid] = parts = new List<MepCurveAndLocation>();
            parts.Add(new MepCurveAndLocation(part, part.GetLocationCurveLine()));
        }

        /// <summary>
        /// The piece of the original curve the point lies on now; null when none does.
        /// </summary>
        public MepCurveAndLocation GetPipeForSplitByOriginalPipeGuidAndPoint(string originalGuid, XYZ point)
        {
            if (originalGuid == null || point == null || !SplitedMepCurvesInfo.TryGetValue(originalGuid, out var parts))
                return null;
            return parts.LastOrDefault(p => p.MepCurve?.GetLocationCurveLine() is Line line && CurveUtils.IsOnCurve(line, point, 1e-4));
        }
    }
}
