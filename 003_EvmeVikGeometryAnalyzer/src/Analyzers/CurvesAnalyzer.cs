using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.GeometryAnalyzer.Analyzers
{
    /// <summary>
    /// Joins curves into loops.
    /// </summary>
    public static class CurvesAnalyzer
    {
        private const double Tolerance = 1e-6;

        /// <summary>
        /// Chains the curves end to start into closed loops; curves left over that close no loop
        /// are dropped. Each curve is used in one loop at most.
        /// </summary>
        public static void FindAllPossibleLoops(List<Curve> curves, ref List<List<Curve>> loops)
        {
            loops = loops ?? new List<List<Curve>>();
            var free = curves.Where(c => c != null).ToList();
            while (free.Count > 0)
            {
                var loop = new List<Curve> { free[0] };
                free.RemoveAt(0);
                XYZ start = loop[0].GetEndPoint(0);
                XYZ end = loop[0].GetEndPoint(1);
                bool extended = true;
                while (!end.IsAlmostEqualTo(start, Tolerance) && extended)
                {
                    extended = false;
                    for (int i = 0; i < free.Count; i++)
                    {
                        Curve next = free[i];
                        if (next.GetEndPoint(0).IsAlmostEqualTo(end, Tolerance) || next.GetEndPoint(1).IsAlmostEqualTo(end, Tolerance))
                        {
                            end = next.GetEndPoint(0).IsAlmostEqualTo(end, Tolerance) ? next.GetEndPoint(1) : next.GetEndPoint(0);
                            loop.Add(next);
                            free.RemoveAt(i);
                            extended = true;
                            break;
                        }
                    }
                }
                if (end.IsAlmostEqualTo(start, Tolerance))
                    loops.Add(loop);
            }
        }
    }
}
