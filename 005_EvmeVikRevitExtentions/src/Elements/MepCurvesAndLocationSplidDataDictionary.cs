using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.Extentions.Elements
{
    /// <summary>
    /// Ducts and pipes that may be split while accessories are inserted: for each original curve
    /// (by its unique id) the parts it is made of now.
    /// </summary>
    public class MepCurvesAndLocationSplidDataDictionary
    {
        private const double Tolerance = 1e-6;

        public MepCurvesAndLocationSplidDataDictionary(List<MepCurveAndLocation> originalCurves)
        {
            SplitedMepCurvesInfo = new Dictionary<string, List<MepCurveAndLocation>>();
            foreach (MepCurveAndLocation curve in originalCurves.Where(x => x != null && x.MepCurve != null))
            {
                if (!SplitedMepCurvesInfo.ContainsKey(curve.MepCurve.UniqueId))
                    SplitedMepCurvesInfo[curve.MepCurve.UniqueId] = new List<MepCurveAndLocation>();
                SplitedMepCurvesInfo[curve.MepCurve.UniqueId].Add(curve);
            }
        }

        public Dictionary<string, List<MepCurveAndLocation>> SplitedMepCurvesInfo { get; private set; }

        /// <summary>
        /// Records a new part of the original curve.
        /// </summary>
        public void AddNewSplitPartByOriginalGuid(string originalGuid, MEPCurve newPart)
        {
            if (newPart == null || originalGuid == null || !SplitedMepCurvesInfo.ContainsKey(originalGuid))
                return;
            SplitedMepCurvesInfo[originalGuid].Add(new MepCurveAndLocation(newPart, (newPart.Location as LocationCurve)?.Curve as Line));
        }

        /// <summary>
        /// The part of the original curve whose axis holds the point; null when none does.
        /// </summary>
        public MepCurveAndLocation GetPipeForSplitByOriginalPipeGuidAndPoint(string originalGuid, XYZ point)
        {
            if (originalGuid == null || point == null || !SplitedMepCurvesInfo.TryGetValue(originalGuid, out List<MepCurveAndLocation> parts))
                return null;
            return parts.FirstOrDefault(x =>
            {
                Line line = x.GetCurrentLine();
                if (line == null)
                    return false;
                XYZ start = line.GetEndPoint(0);
                XYZ end = line.GetEndPoint(1);
                return start.DistanceTo(point) + point.DistanceTo(end) - start.DistanceTo(end) < Tolerance;
            });
        }
    }
}
